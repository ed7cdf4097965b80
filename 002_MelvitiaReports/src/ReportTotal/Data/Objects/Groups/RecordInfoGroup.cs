/*
 * Holds a named group of six recording rows: mode, interval, cyclic flag, first time, last time
 * and recorded values. Each row is a readonly ValueGroup with a localized label, added in this
 * order, which fixes its place in Items. ChannelGroup hides mode, interval and cyclic for every
 * known channel type.
 */
using Melvitia.Reports.Data.Objects.Groups;
using Melvitia.Reports.Resources;

namespace Melvitia.Reports.ReportTotal.Data.Objects.Groups
{
	public class RecordInfoGroup : NamedGroup<ValueGroup>
	{
		//	labels
		private static readonly string NAME_GROUP = StrLocal.FixReportsTotalGrpRecInfo;
		private static readonly string LABEL_MODE = StrLocal.FixReportsTotalGrpRecInfoMode;
		private static readonly string LABEL_INTERVAL = StrLocal.FixReportsTotalGrpRecInfoInterval;
		private static readonly string LABEL_CYCLIC = StrLocal.FixReportsTotalGrpRecInfoCyclic;
		private static readonly string LABEL_FIRSTTIME = StrLocal.FixReportsTotalGrpRecInfoFirstTime;
		private static readonly string LABEL_LASTTIME = StrLocal.FixReportsTotalGrpRecInfoLastTime;
		private static readonly string LABEL_RECORDEDVALUES = StrLocal.FixReportsTotalGrpRecInfoRecordedValues;

		//	mode
		public readonly ValueGroup Mode;

		//	interval
		public readonly ValueGroup Interval;

		//	cyclic record
		public readonly ValueGroup CyclicRecord;

		//	first time
		public readonly ValueGroup FirstTime;

		//	last time
		public readonly ValueGroup LastTime;

		//	recorded values
		public readonly ValueGroup RecordedValues;

		public RecordInfoGroup() : base(NAME_GROUP)
		{
			// A value set on a row is kept even while the row is hidden; it only reads as null
			// then.
			Mode = new ValueGroup(LABEL_MODE);
			AddChild(Mode);

			Interval = new ValueGroup(LABEL_INTERVAL);
			AddChild(Interval);

			CyclicRecord = new ValueGroup(LABEL_CYCLIC);
			AddChild(CyclicRecord);

			FirstTime = new ValueGroup(LABEL_FIRSTTIME);
			AddChild(FirstTime);

			LastTime = new ValueGroup(LABEL_LASTTIME);
			AddChild(LastTime);

			RecordedValues = new ValueGroup(LABEL_RECORDEDVALUES);
			AddChild(RecordedValues);
		}
	}
}

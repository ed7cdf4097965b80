using Melvitia.Reports.Data.Objects.Groups;

namespace Melvitia.Reports.ReportTotal.Data.Objects.Groups
{
    public class AlarmStatsGroup : BaseGroup<AlarmStateGroup>
    {
        private static readonly string NAME_ALARM1_STATS = Resources.StrLocal.FixReportsTotalGrpAlStats1;
        private static readonly string NAME_ALARM2_STATS = Resources.StrLocal.FixReportsTotalGrpAlStats2;

        /// <summary>
        /// Adds the alarm state to the group.
        /// </summary>
        public readonly AlarmStateGroup[] Alarms;

        /// <summary>
        /// Constructs a new instance of this group.
        /// </summary>
        public AlarmStatsGroup()
            : base()
        {
            Alarms = new AlarmStateGroup[2];

            Alarms[0] = new AlarmStateGroup(NAME_ALARM1_STATS);
            AddChild(Alarms[0]);
            Alarms[1] = new AlarmStateGroup(NAME_ALARM2_STATS);
            AddChild(Alarms[1]);
        }
    }
}

/*
 * Groups a channel's three identifying rows: name, comment and approver. Each row is a label/value
 * pair whose label comes from localized resources. Unlike the other section groups it derives from
 * BaseGroup directly, so it has no group name, and it accepts only ValueGroup children.
 */
using Melvitia.Reports.Resources;

namespace Melvitia.Reports.ReportTotal.Data.Objects.Groups
{
	public class ChannelInfoGroup : Melvitia.Reports.Data.Objects.Groups.BaseGroup<Melvitia.Reports.Data.Objects.Groups.ValueGroup>
	{
		//	labels
		private static readonly string LABEL_NAME = StrLocal.FixReportsTotalGrpChInfoName;
		private static readonly string LABEL_COMMENT = StrLocal.FixReportsTotalGrpChInfoComment;
		private static readonly string LABEL_APPROVED = StrLocal.FixReportsTotalGrpChInfoApproved;

		//	name
		public Melvitia.Reports.Data.Objects.Groups.ValueGroup Name
		{
			get;
			private set;
		}

		//	comment
		public Melvitia.Reports.Data.Objects.Groups.ValueGroup Comment
		{
			get;
			private set;
		}

		//	approved
		public Melvitia.Reports.Data.Objects.Groups.ValueGroup ApprovedBy
		{
			get;
			private set;
		}

		public ChannelInfoGroup()
		{
			// Rows are added in display order, so Items holds Name, Comment and ApprovedBy in that
			// order.
			Name = new Melvitia.Reports.Data.Objects.Groups.ValueGroup(LABEL_NAME);
			AddChild(Name);

			Comment = new Melvitia.Reports.Data.Objects.Groups.ValueGroup(LABEL_COMMENT);
			AddChild(Comment);

			ApprovedBy = new Melvitia.Reports.Data.Objects.Groups.ValueGroup(LABEL_APPROVED);
			AddChild(ApprovedBy);
		}
	}
}

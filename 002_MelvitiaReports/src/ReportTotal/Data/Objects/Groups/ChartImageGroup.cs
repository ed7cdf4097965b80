/*
 * A single label/value row for a channel's chart image, titled from a localized resource, with
 * nothing added to ValueGroup.
 */
using Melvitia.Reports.Data.Objects.Groups;
using Melvitia.Reports.Data.Objects.Items;
using Melvitia.Reports.Resources;

namespace Melvitia.Reports.ReportTotal.Data.Objects.Groups
{
	public class ChartImageGroup : ValueGroup
	{
		private static readonly string TITLE_GROUP = StrLocal.FixReportsTotalGrpChartImage;

		public ChartImageGroup() : base(TITLE_GROUP)
		{
		}
	}
}

/*
 * Returns one binary state's data by integer index; the interface sets no bounds.
 */
namespace Melvitia.Reports.ReportTotal.Data.Helpers.Interfaces {
	interface IBinaryStatsData {
		IBinaryStateData this[int index] {
			get;
		}
	}
}

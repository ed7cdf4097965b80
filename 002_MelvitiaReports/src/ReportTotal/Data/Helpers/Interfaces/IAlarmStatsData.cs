/*
 * Returns one alarm's state data by integer index; the interface sets no bounds.
 */
namespace Melvitia.Reports.ReportTotal.Data.Helpers.Interfaces {
	interface IAlarmStatsData {
		IAlarmStateData this[int index] {
			get;
		}
	}
}

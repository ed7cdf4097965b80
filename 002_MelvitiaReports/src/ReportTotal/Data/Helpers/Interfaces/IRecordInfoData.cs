/*
 * Read-only record summary: recorded values as text plus first and last times.
 */
namespace Melvitia.Reports.ReportTotal.Data.Helpers.Interfaces {
	using System;

	interface IRecordInfoData {
		string RecordedValues {
			get;
		}

		DateTime FirstTime {
			get;
		}

		DateTime LastTime {
			get;
		}
	}
}

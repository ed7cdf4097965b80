/*
 * Read-only data for one binary state: label, duration and change count.
 */
namespace Melvitia.Reports.ReportTotal.Data.Helpers.Interfaces {
	using System;

	interface IBinaryStateData {
		string State {
			get;
		}

		TimeSpan Duration {
			get;
		}

		int ChangesCount {
			get;
		}
	}
}

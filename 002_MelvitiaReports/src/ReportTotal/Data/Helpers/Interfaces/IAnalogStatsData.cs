/*
 * Read-only statistics over analog values: minimum and maximum with their times, average,
 * StDevValue and MKTValue, counts of values, errors and interrupts, and a current error flag.
 */
namespace Melvitia.Reports.ReportTotal.Data.Helpers.Interfaces {
	using System;

	interface IAnalogStatsData {
		DateTime MinimumTime {
			get;
		}

		DateTime MaximumTime {
			get;
		}

		float MinimumValue {
			get;
		}

		float MaximumValue {
			get;
		}

		float AverageValue {
			get;
		}

		float StDevValue {
			get;
		}

		float MKTValue {
			get;
		}

		int ValuesCount {
			get;
		}

		int ErrorsCount {
			get;
		}

		int InterruptsCount {
			get;
		}

		bool CurrentError {
			get;
		}
	}
}

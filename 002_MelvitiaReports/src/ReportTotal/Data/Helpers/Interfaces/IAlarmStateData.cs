/*
 * Read-only view of one alarm: its condition, duration and hysteresis, plus first and last times,
 * longest and total durations, event count and current status.
 */
namespace Melvitia.Reports.ReportTotal.Data.Helpers.Interfaces {
	using System;

	interface IAlarmStateData {
		string Condition {
			get;
		}

		TimeSpan Duration {
			get;
		}

		float Hysteresis {
			get;
		}

		DateTime FirstTime {
			get;
		}

		DateTime LastTime {
			get;
		}

		TimeSpan LongestDuration {
			get;
		}

		TimeSpan TotalDuration {
			get;
		}

		int EventsCount {
			get;
		}

		bool CurrentStatus {
			get;
		}
	}
}

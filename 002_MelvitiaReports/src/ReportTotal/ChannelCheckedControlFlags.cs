/*
 * Bit flags for alarm and error checks, each on event or current, combinable with OR.
 */
namespace Melvitia.Reports.ReportTotal {
	using System;

	[Flags]
	public enum ChannelCheckedControlFlags {
		/// <summary>
		/// Implicitly zero, meaning no check is selected.
		/// </summary>
		None,

		OnEventAlarm   = 0x00000001,
		OnCurrentAlarm = 0x00000002,

		OnEventError   = 0x00000004,
		OnCurrentError = 0x00000008
	}
}

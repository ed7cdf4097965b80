/*
 * Display choices for states and alarms; only alarms can also be shown as graphics.
 */
namespace Melvitia.Reports.Settings {
	public enum PresentationStates {
		Titles,
		Numbers
	}

	public enum PresentationAlarms {
		Graphics,
		Titles,
		Numbers
	}
}

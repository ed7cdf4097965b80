/*
 * Auxiliary table columns: the main table's set plus two alarm columns, minimum and maximum.
 */
namespace Melvitia.Reports.Helpers.Tables {
	/// <summary>
	/// Столбцы вспомогательной таблицы
	/// </summary>
	internal enum SubColumnType {
		None,
		DateTime,
		State,
		Action,
		Measured,
		Average,
		BinaryTitle,
		BinaryValue,
		Alarm1,
		Alarm2,
		Minimum,
		Maximum
	}
}

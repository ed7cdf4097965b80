namespace Melvitia.Reports.Helpers.Tables {
	/// <summary>
	/// Столбцы главной таблицы
	/// </summary>
	internal enum MainColumnType {
		None,
		DateTime,
		State,
		Action,
		Measured,
		Average,
		BinaryTitle,
		BinaryValue
	}
}

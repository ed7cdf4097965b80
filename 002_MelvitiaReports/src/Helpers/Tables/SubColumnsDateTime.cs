namespace Melvitia.Reports.Helpers.Tables
{
    /// <summary>
    /// Subcolumns of the date/time main column.
    /// </summary>
    class SubColumnsDateTime : SubColumns
    {
        // Constructor with initialization of the date/time subcolumn.
        public SubColumnsDateTime(string dataColumnVariableDateTime)
            : base(1)
        {
            ElementArray[0] = new SubColumn(SubColumnType.DateTime, string.Empty, 0, dataColumnVariableDateTime);
        }
    }
}

namespace Melvitia.Reports.Helpers.Tables
{
    /// <summary>
    /// Subcolumns of the action main column.
    /// </summary>
    class SubColumnsAction : SubColumns
    {
        // Constructor with initialization of the action subcolumn.
        public SubColumnsAction(string dataColumnVariableAction)
            : base(1)
        {
            ElementArray[0] = new SubColumn(SubColumnType.Action, string.Empty, 0, dataColumnVariableAction);
        }
    }
}

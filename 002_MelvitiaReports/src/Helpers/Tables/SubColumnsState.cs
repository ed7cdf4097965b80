namespace Melvitia.Reports.Helpers.Tables
{
    /// <summary>
    /// Subcolumns of the state main column.
    /// </summary>
    class SubColumnsState : SubColumns
    {
        // Constructor with initialization of the state subcolumn.
        public SubColumnsState(string dataColumnVariableState)
            : base(1)
        {
            ElementArray[0] = new SubColumn(SubColumnType.State, string.Empty, 0, dataColumnVariableState);
        }
    }
}

namespace Melvitia.Record.RecordDataTypes.DataGridModels.Columns
{
    /// <summary>
    /// Column of the record data grid. Each row of <see cref="CommonModel.Data"/> holds at index i the cell of column i.
    /// </summary>
    public abstract class ColumnDataGrid
    {
        #region Constructors

        /// <summary>
        /// Creates a column.
        /// </summary>
        /// <param name="propertyNameColumn">Unique name of the column.</param>
        protected ColumnDataGrid(string propertyNameColumn)
        {
            PropertyNameColumn = propertyNameColumn;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets the unique name of the column (the key of per-channel settings).
        /// </summary>
        public string PropertyNameColumn { get; }

        #endregion Properties
    }
}

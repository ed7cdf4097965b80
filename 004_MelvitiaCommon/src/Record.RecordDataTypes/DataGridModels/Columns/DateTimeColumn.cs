namespace Melvitia.Record.RecordDataTypes.DataGridModels.Columns
{
    /// <summary>
    /// Column of the sample time stamps; its cells are <see cref="Samples.DateTimeCell"/>.
    /// </summary>
    public class DateTimeColumn : ColumnDataGrid
    {
        #region Variables

        private readonly string title;

        #endregion Variables

        #region Constructors

        /// <summary>
        /// Creates the time stamp column.
        /// </summary>
        /// <param name="propertyNameColumn">Unique name of the column.</param>
        /// <param name="title">Column title.</param>
        public DateTimeColumn(string propertyNameColumn, string title)
            : base(propertyNameColumn)
        {
            this.title = title;
        }

        #endregion Constructors

        /// <summary>
        /// Returns the column title.
        /// </summary>
        public override string ToString()
        {
            return title;
        }
    }
}

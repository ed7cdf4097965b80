namespace Melvitia.Record.RecordDataTypes.DataGridModels.Columns
{
    /// <summary>
    /// U-Logger device states column; its cells are <see cref="Samples.SpecialULSample"/>.
    /// </summary>
    public class ULoggerSpecialChannel : SpecialChannel
    {
        /// <summary>
        /// Creates the U-Logger device states column.
        /// </summary>
        /// <param name="propertyNameColumn">Unique name of the column.</param>
        /// <param name="description">Column title.</param>
        public ULoggerSpecialChannel(string propertyNameColumn, string description)
            : base(propertyNameColumn, description)
        {
        }
    }
}

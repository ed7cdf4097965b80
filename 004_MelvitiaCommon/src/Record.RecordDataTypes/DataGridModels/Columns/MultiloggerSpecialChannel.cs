namespace Melvitia.Record.RecordDataTypes.DataGridModels.Columns
{
    /// <summary>
    /// Multilogger device states column; its cells are <see cref="Samples.SpecialMLSample"/>.
    /// </summary>
    public class MultiloggerSpecialChannel : SpecialChannel
    {
        /// <summary>
        /// Creates the Multilogger device states column.
        /// </summary>
        /// <param name="propertyNameColumn">Unique name of the column.</param>
        /// <param name="description">Column title.</param>
        public MultiloggerSpecialChannel(string propertyNameColumn, string description)
            : base(propertyNameColumn, description)
        {
        }
    }
}

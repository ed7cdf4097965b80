namespace Melvitia.Record.RecordDataTypes.DataGridModels.Columns
{
    /// <summary>
    /// Column of device states recorded beside the channels.
    /// </summary>
    public abstract class SpecialChannel : Channel
    {
        /// <summary>
        /// Creates a device states column.
        /// </summary>
        /// <param name="propertyNameColumn">Unique name of the column.</param>
        /// <param name="description">Column title.</param>
        protected SpecialChannel(string propertyNameColumn, string description)
            : base(propertyNameColumn, 0, description)
        {
        }
    }
}

namespace Melvitia.Record.RecordDataTypes.DataGridModels.Columns
{
    /// <summary>
    /// Column of record interruptions; its cells are <see cref="Samples.InterruptSample"/> (null in rows without interruption).
    /// </summary>
    public class InterruptChannel : Channel
    {
        /// <summary>
        /// Creates the interruption column.
        /// </summary>
        /// <param name="propertyNameColumn">Unique name of the column.</param>
        /// <param name="description">Column title.</param>
        public InterruptChannel(string propertyNameColumn, string description)
            : base(propertyNameColumn, 0, description)
        {
        }
    }
}

namespace Melvitia.Record.RecordDataTypes.DataGridModels.Samples
{
    /// <summary>
    /// Cell of the record data grid.
    /// </summary>
    public abstract class Cell
    {
        /// <summary>
        /// Creates a cell.
        /// </summary>
        /// <param name="interrupt">True when the record was interrupted before this cell.</param>
        protected Cell(bool interrupt)
        {
            Interrupt = interrupt;
        }

        /// <summary>
        /// Gets whether the record was interrupted before this cell (the time since the previous cell is a gap).
        /// </summary>
        public bool Interrupt { get; }
    }
}

namespace Melvitia.Record.RecordDataTypes.DataGridModels.Samples
{
    /// <summary>
    /// Cell of a channel column.
    /// </summary>
    public abstract class Sample : Cell
    {
        /// <summary>
        /// Creates a sample.
        /// </summary>
        /// <param name="interrupt">True when the record was interrupted before this sample.</param>
        protected Sample(bool interrupt)
            : base(interrupt)
        {
        }
    }
}

namespace Melvitia.Record.RecordDataTypes.DataGridModels.Samples
{
    /// <summary>
    /// Record interruption: the cell of <see cref="Columns.InterruptChannel"/> in the row after the gap.
    /// </summary>
    public class InterruptSample : Sample
    {
        /// <summary>
        /// Creates an interruption sample.
        /// </summary>
        /// <param name="cause">Text of the cause of the interruption.</param>
        public InterruptSample(string cause)
            : base(true)
        {
            Cause = cause;
        }

        /// <summary>
        /// Gets the text of the cause of the interruption.
        /// </summary>
        public string Cause { get; }
    }
}

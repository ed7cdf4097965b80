using System;

namespace Melvitia.Record.RecordDataTypes.DataGridModels.Samples
{
    /// <summary>
    /// Time stamp of a row.
    /// </summary>
    public class DateTimeCell : Cell
    {
        /// <summary>
        /// Creates a time stamp cell.
        /// </summary>
        /// <param name="dateTime">Time of the row.</param>
        /// <param name="interrupt">True when the record was interrupted before this row.</param>
        public DateTimeCell(DateTime dateTime, bool interrupt)
            : base(interrupt)
        {
            DateTime = dateTime;
        }

        /// <summary>
        /// Gets the time of the row.
        /// </summary>
        public DateTime DateTime { get; }
    }
}

using System;

namespace Melvitia.Record.RecordGUI.Models
{
    /// <summary>
    /// Date range of the filter.
    /// </summary>
    public class DateTimeFilterModel
    {
        #region Constructors

        /// <summary>
        /// Creates a date range.
        /// </summary>
        /// <param name="from">First time let through.</param>
        /// <param name="to">Last time let through.</param>
        /// <param name="isEnabled">True when the range is narrower than the record.</param>
        public DateTimeFilterModel(DateTime from, DateTime to, bool isEnabled)
        {
            From = from;
            To = to;
            IsEnabled = isEnabled;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets the first time let through.
        /// </summary>
        public DateTime From { get; }

        /// <summary>
        /// Gets the last time let through.
        /// </summary>
        public DateTime To { get; }

        /// <summary>
        /// Gets whether the range is narrower than the record (otherwise every row passes).
        /// </summary>
        public bool IsEnabled { get; }

        #endregion Properties
    }
}

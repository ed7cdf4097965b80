using System.Collections.Generic;

namespace Melvitia.Record.RecordGUI.Models
{
    /// <summary>
    /// Applies a filter to the record.
    /// </summary>
    /// <param name="aApplyFilterDelegateParams">The filter.</param>
    public delegate void ApplyFilterDelegate(FilterModel aApplyFilterDelegateParams);

    /// <summary>
    /// Filter of the record: date range, channels and alarms.
    /// </summary>
    public class FilterModel
    {
        #region Constructors

        /// <summary>
        /// Creates a filter.
        /// </summary>
        /// <param name="dateTimeFilter">Date range.</param>
        /// <param name="channels">Channels with their selection.</param>
        /// <param name="alarms">Alarm filter.</param>
        public FilterModel(DateTimeFilterModel dateTimeFilter, List<ChannelFilterModel> channels, AlarmsFilterModel alarms)
        {
            DateTimeFilter = dateTimeFilter;
            Channels = channels;
            Alarms = alarms;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets the date range.
        /// </summary>
        public DateTimeFilterModel DateTimeFilter { get; }

        /// <summary>
        /// Gets the channels with their selection.
        /// </summary>
        public List<ChannelFilterModel> Channels { get; }

        /// <summary>
        /// Gets the alarm filter.
        /// </summary>
        public AlarmsFilterModel Alarms { get; }

        #endregion Properties
    }
}

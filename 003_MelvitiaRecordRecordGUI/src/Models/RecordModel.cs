using System;
using System.Collections.Generic;
using Melvitia.Record.RecordDataTypes.DataGridModels;
using Melvitia.Record.RecordDataTypes.DataGridModels.Columns;
using Melvitia.Record.RecordDataTypes.DataGridModels.Samples;
using Melvitia.RecordCodecs;

namespace Melvitia.Record.RecordGUI.Models
{
    /// <summary>
    /// Record shown by the record viewer: the whole record and the part of it the filter lets through.
    /// </summary>
    public class RecordModel : IDisposable
    {
        #region Constructors

        /// <summary>
        /// Creates the model of a record; nothing is filtered out yet.
        /// </summary>
        /// <param name="recordData">The decoded record.</param>
        /// <param name="sourceFileName">Name of the file the record comes from.</param>
        /// <param name="visionData">Data the program shares with its modules.</param>
        /// <param name="isFullVersion">True when the licence of the record's device family is full.</param>
        public RecordModel(RecordData recordData, string sourceFileName, VisionDataModel.VisionDataModel visionData, bool isFullVersion)
        {
            RecordData = recordData;
            SourceFileName = sourceFileName;
            VisionData = visionData;
            IsFullVersion = isFullVersion;
            PreparedRecordData = recordData.CommonModel;
            FilteredRecordData = PreparedRecordData;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets the decoded record.
        /// </summary>
        public RecordData RecordData { get; private set; }

        /// <summary>
        /// Gets the data grid of the whole record.
        /// </summary>
        public CommonModel PreparedRecordData { get; private set; }

        /// <summary>
        /// Gets the data grid of the rows and columns the filter lets through.
        /// </summary>
        public CommonModel FilteredRecordData { get; private set; }

        /// <summary>
        /// Gets whether the licence of the record's device family is full.
        /// </summary>
        public bool IsFullVersion { get; private set; }

        /// <summary>
        /// Gets the data the program shares with its modules.
        /// </summary>
        public VisionDataModel.VisionDataModel VisionData { get; private set; }

        /// <summary>
        /// Gets the name of the file the record comes from.
        /// </summary>
        public string SourceFileName { get; private set; }

        #endregion Properties

        #region Public methods

        /// <summary>
        /// Rebuilds <see cref="FilteredRecordData"/>: the time stamp columns and the selected channels,
        /// the rows in the date range and, when only alarms are asked for, the rows where a kept channel is in alarm.
        /// </summary>
        /// <param name="filter">The filter.</param>
        public void SetFilteredRecordDataByFilter(FilterModel filter)
        {
            Device device = PreparedRecordData.Header.Device;
            List<int> indexes = new List<int>();
            List<ColumnDataGrid> columns = new List<ColumnDataGrid>();
            for (int i = 0; i < device.Columns.Count; i++)
            {
                ChannelFilterModel channelFilter = filter.Channels.Find(x => x.Channel == device.Columns[i]);
                if (channelFilter == null || channelFilter.IsSelected)
                {
                    indexes.Add(i);
                    columns.Add(device.Columns[i]);
                }
            }

            int dateIndex = device.Columns.FindIndex(x => x is DateTimeColumn);
            List<object[]> rows = new List<object[]>();
            foreach (object[] row in PreparedRecordData.Data)
            {
                DateTime time = ((DateTimeCell)row[dateIndex]).DateTime;
                if (filter.DateTimeFilter.IsEnabled && (time < filter.DateTimeFilter.From || time > filter.DateTimeFilter.To))
                {
                    continue;
                }

                object[] cells = new object[indexes.Count];
                bool isAlarm = false;
                for (int i = 0; i < indexes.Count; i++)
                {
                    cells[i] = indexes[i] < row.Length ? row[indexes[i]] : null;
                    SampleWithAlarms sample = cells[i] as SampleWithAlarms;
                    isAlarm |= sample != null && sample.ExistAlarms && (sample.Alarm1State || sample.Alarm2State);
                }

                if (!filter.Alarms.IsOnlyAlarms || isAlarm)
                {
                    rows.Add(cells);
                }
            }

            FilteredRecordData = new CommonModel(new Header(new Device(device.SerialNumber, device.ModelName, device.Description, columns)), rows);
        }

        /// <summary>
        /// Lets go of the record.
        /// </summary>
        public void Dispose()
        {
            RecordData = null;
            PreparedRecordData = null;
            FilteredRecordData = null;
            VisionData = null;
        }

        #endregion Public methods
    }
}

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Threading;
using Abt.Controls.SciChart.Model.DataSeries;
using Melvitia.Record.RecordDataTypes.DataGridModels;
using Melvitia.Record.RecordDataTypes.DataGridModels.Columns;
using Melvitia.Record.RecordDataTypes.DataGridModels.Samples;
using Melvitia.Record.RecordGUI.Models;
using Melvitia.Record.RecordGUI.ViewModels.GraphViewModels.Graphs;
using Melvitia.Turtle.ControlLibrary.EventHandlers;
using Melvitia.Turtle.ControlLibrary.Graphs;
using Melvitia.Utils.ConvertUtils;

namespace Melvitia.Record.RecordGUI.ViewModels.GraphViewModels
{
    /// <summary>
    /// Graphs of a record: the all-in-one graph and the channel-by-channel graphs, sharing the series of the channels.
    /// </summary>
    public class RecordDataGraphController : IDisposable
    {
        #region Variables

        private FilterViewModel filterViewModel;

        private DialogOkDelegateParam ioExceptionDelegate;

        #endregion Variables

        #region Constructors

        /// <summary>
        /// Creates the graphs of the analog and binary channels of the record.
        /// </summary>
        /// <param name="recordData">The record.</param>
        /// <param name="filterViewModel">The filter; the channels it selects are shown when it is applied.</param>
        /// <param name="mainDispatcher">Dispatcher of the user interface thread.</param>
        /// <param name="description">Description of the record, shown in the printed graphs.</param>
        public RecordDataGraphController(RecordModel recordData, FilterViewModel filterViewModel, Dispatcher mainDispatcher, string description)
        {
            GraphSettingsData = new GraphSettingsData();
            CommonModel data = recordData.PreparedRecordData;
            List<KeyValuePair<Channel, SharedSeriesDataItem>> series = new List<KeyValuePair<Channel, SharedSeriesDataItem>>();
            for (int i = 0; i < data.CountColumns; i++)
            {
                Channel channel = data.Header.Device.Columns[i] as Channel;
                if (channel is AnalogChannel || channel is BinaryChannel)
                {
                    series.Add(new KeyValuePair<Channel, SharedSeriesDataItem>(channel, CreateSeriesData(data, i)));
                }
            }

            AllInOneVM = new AllInOneViewModel(recordData, GraphSettingsData, mainDispatcher, description, series);
            ChanByChanVM = new ChanByChanViewModel(recordData, GraphSettingsData, mainDispatcher, description, series);

            this.filterViewModel = filterViewModel;
            filterViewModel.PropertyChanged += FilterViewModel_PropertyChanged;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets the all-in-one graph.
        /// </summary>
        public AllInOneViewModel AllInOneVM { get; private set; }

        /// <summary>
        /// Gets the channel-by-channel graphs.
        /// </summary>
        public ChanByChanViewModel ChanByChanVM { get; private set; }

        /// <summary>
        /// Gets the settings shared by the graphs.
        /// </summary>
        public GraphSettingsData GraphSettingsData { get; private set; }

        /// <summary>
        /// Gets or sets the dialog showing the message of an IO error of the graphs.
        /// </summary>
        public DialogOkDelegateParam IOExceptionDelegate
        {
            get { return ioExceptionDelegate; }
            set
            {
                ioExceptionDelegate = value;
                AllInOneVM.IOExceptionDelegate = value;
                ChanByChanVM.IOExceptionDelegate = value;
            }
        }

        #endregion Properties

        #region Public methods

        /// <summary>
        /// Lets go of the graphs and the filter.
        /// </summary>
        public void Dispose()
        {
            filterViewModel.PropertyChanged -= FilterViewModel_PropertyChanged;
            filterViewModel = null;
            AllInOneVM = null;
            ChanByChanVM = null;
        }

        #endregion Public methods

        #region Private methods

        /// <summary>
        /// Shows the channels the filter selects once it is applied, leaving the shown desktop as it is.
        /// </summary>
        private void FilterViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != "IsFiltering" || filterViewModel.IsFiltering)
            {
                return;
            }

            Action onChartUpdate = AllInOneVM.OnChartUpdate;
            AllInOneVM.OnChartUpdate = null;
            foreach (ChannelFilterModel channelFilter in filterViewModel.Channels)
            {
                foreach (GraphBaseViewModel graph in new GraphBaseViewModel[] { AllInOneVM, ChanByChanVM })
                {
                    foreach (GraphItemViewModel item in graph.GraphItems)
                    {
                        if (item.Channel == channelFilter.Channel)
                        {
                            item.IsVisible = channelFilter.IsSelected;
                        }
                    }
                }
            }
            AllInOneVM.OnChartUpdate = onChartUpdate;
        }

        /// <summary>
        /// Creates the series of a channel: its values (binary states as 1 and 0, errors as gaps),
        /// the minima and maxima of averaged records and the time ranges in alarm.
        /// </summary>
        /// <param name="data">The record data.</param>
        /// <param name="colIdx">Index of the channel column.</param>
        /// <returns>The series of the channel.</returns>
        private static SharedSeriesDataItem CreateSeriesData(CommonModel data, int colIdx)
        {
            int dateIndex = data.Header.Device.Columns.FindIndex(x => x is DateTimeColumn);
            XyDataSeries<DateTime, double> values = new XyDataSeries<DateTime, double>();
            AlarmPaletteProvider alarms = new AlarmPaletteProvider(true);
            SharedSeriesDataItem item = new SharedSeriesDataItem(values, alarms, data.Header.Device.Columns[colIdx] is BinaryChannel);
            values.SeriesName = data.Header.Device.Columns[colIdx].ToString();

            AnalogChannel analogChannel = data.Header.Device.Columns[colIdx] as AnalogChannel;
            BinaryChannel binaryChannel = data.Header.Device.Columns[colIdx] as BinaryChannel;
            if (analogChannel != null)
            {
                item.Unit = analogChannel.QuantityUnit;
                item.QuantityDecs = (byte)analogChannel.QuantityDecs;
            }
            else
            {
                item.BinarStateTrueDescription = binaryChannel.StateHTitle;
                item.BinarStateFalseDescription = binaryChannel.StateLTitle;
            }

            foreach (object[] row in data.Data)
            {
                SampleWithAlarms sample = colIdx < row.Length ? row[colIdx] as SampleWithAlarms : null;
                if (sample == null)
                {
                    continue;
                }

                DateTime time = ((DateTimeCell)row[dateIndex]).DateTime;
                if (sample is AnalogSample)
                {
                    AnalogSample analog = (AnalogSample)sample;
                    values.Append(time, analog.Value.State == FloatStateEnum.Ok ? analog.Value.Value : double.NaN);
                    AnalogAverageSample average = sample as AnalogAverageSample;
                    if (average != null)
                    {
                        ((XyDataSeries<DateTime, double>)item.DataMin).Append(time, average.ValueMin.State == FloatStateEnum.Ok ? average.ValueMin.Value : double.NaN);
                        ((XyDataSeries<DateTime, double>)item.DataMax).Append(time, average.ValueMax.State == FloatStateEnum.Ok ? average.ValueMax.Value : double.NaN);
                    }
                }
                else if (sample is BinarySample)
                {
                    values.Append(time, ((BinarySample)sample).State ? 1 : 0);
                }

                bool inAlarm = sample.ExistAlarms && (sample.Alarm1State || sample.Alarm2State);
                if (inAlarm && !alarms.LastValueInAlarm)
                {
                    alarms.AlarmRanges.Add(new AlarmRange(time));
                }
                else if (!inAlarm && alarms.LastValueInAlarm)
                {
                    alarms.AlarmRanges[alarms.AlarmRanges.Count - 1].EndPoint.X = time;
                }
                alarms.LastValueInAlarm = inAlarm;
            }

            return item;
        }

        #endregion Private methods
    }
}

/*
 * Drives per-channel charts and the combined chart from live channel readings. Registering a
 * channel builds its chart with title, labels and axis, hands the channel to AllInOneViewModel,
 * stores the pair in a map and subscribes to the channel's events. Each new value or interrupt is
 * then forwarded to both charts, with a flag marking interrupts. A per-channel chart turns each
 * reading into a point, records when the channel enters and leaves alarm, and switches its colors
 * through ChannelGraphColor. RefreshRange pushes one time window to every chart. Unregistering
 * unsubscribes, removes and disposes the channel's chart.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melvitia.Turtle.ControlLibrary.Commands;
using System.Windows.Controls;
using System.Windows;
using Abt.Controls.SciChart;
using Abt.Controls.SciChart.Model.DataSeries;
using Abt.Controls.SciChart.Visuals.Axes;
using Abt.Controls.SciChart.Visuals.RenderableSeries;
using System.Windows.Media;
using Melvitia.GUICompoment.MVVMCommon;
using Melvitia.Display.Models;
using Melvitia.CommService.Common.OperationThreads;
using System.Windows.Threading;
using Melvitia.Configuration.Types;
using Melvitia.Turtle.ControlLibrary.Graphs;
using Melvitia.Configuration.Types.DeviceTypes;
using Melvitia.Utils.ConvertUtils;
using Melvitia.Turtle.ControlLibrary.Colors.Graph;


namespace Melvitia.Display.ViewModels.Graphs
{
    #region ChanByChanChartViewModel

    /// <summary>
    /// A ViewModel for the chart
    /// </summary>
    public class ChanByChanChartViewModel : ViewModelBase, IDisposable
    {

        #region Constructors

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="ChanByChanChartViewModel" />.
        /// </summary>
        /// <param name="aChannelName">Название канала.</param>
        /// <param name="aColor">Цвет линии.</param>
        public ChanByChanChartViewModel(string aChannelName, Color aColor)
        {
            // Defaults: an analog axis, normal colors, no alarm, height 90, and hidden until
            // IsGraphItemVisible is set.
            ChannelName = aChannelName;
            LineColor = aColor;
            // The series is capped at 95040 points; a new point on a full series drops the oldest.
            ChannelDataSeries = new XyDataSeries<DateTime, double>() { FifoCapacity = 95040 };
            // The one-hour window ends at construction time and moves only when RefreshRange is
            // called.
            XRange = new DateRange(DateTime.Now.AddSeconds(-3600), DateTime.Now);
            isBinar = false;
            axisID = "analogAxis";
            ChanGraphColor = new ChannelGraphColor();
            alarmPaPro = new AlarmPaletteProvider(true);
            graphItemHeight = 90;
            binarAxisVisible = false;
            isGraphItemVisible = false;
        }

        #endregion

        #region Public Properties, bindable

        /// <summary>
        /// Название канала
        /// </summary>
        public string ChannelName 
        {
            get { return channelName; }
            set 
            {
                // Unlike the checked setters further down, this one and the other plain setters
                // raise a change notification on every assignment, even of the same value.
                channelName = value;
                OnPropertyChanged("ChannelName");
            }
        }
        string channelName;
        
        /// <summary>
        /// Цвет линии
        /// </summary> 
        public System.Windows.Media.Color LineColor 
        {
            get { return color; }
            set 
            {
                color = value;
                OnPropertyChanged("LineColor");
            }
        }
        System.Windows.Media.Color color;
        
        /// <summary>
        /// Данные канала
        /// </summary>
        public IXyDataSeries<DateTime, double> ChannelDataSeries 
        {
            get { return channelDataSeries; }
            set 
            {
                channelDataSeries = value;
                OnPropertyChanged("ChannelDataSeries");
            }
        }
        IXyDataSeries<DateTime, double> channelDataSeries;

        /// <summary>
        /// Интервал времени
        /// </summary>
        public IRange XRange 
        {
            get { return xRange; }
            set 
            {
                xRange = value;
                OnPropertyChanged("XRange");
            }
        }
        IRange xRange;

        /// <summary>
        /// Булево значение
        /// </summary>
        public bool IsBinar
        {
            get { return isBinar; }
            set
            {
                isBinar = value;
                OnPropertyChanged("IsBinar");
                // Setting IsBinar also sets BinarAxisVisible to the same value, so the on/off axis
                // follows the channel type without a separate call.
                BinarAxisVisible = value;
            }
        }
        bool isBinar;

        /// <summary>
        /// Цвет графика Актуальный и Альтернативный
        /// </summary>
        public ChannelGraphColor ChanGraphColor
        {
            get { return chanGraphColor; }
            set
            {
                chanGraphColor = value;
                OnPropertyChanged("ChanGraphColor");
            }
        }
        ChannelGraphColor chanGraphColor;

        /// <summary>
        /// Провайдер раскраски фона графиков при выходе значения канала за пределы безопасного диапазона
        /// </summary>
        public AlarmPaletteProvider AlarmPaPro
        {
            get { return alarmPaPro; }
            set
            {
                alarmPaPro = value;
                OnPropertyChanged("AlarmPaPro");
            }
        }
        AlarmPaletteProvider alarmPaPro;

        /// <summary>
        /// Высота графика
        /// </summary>
        public int GraphItemHeight
        {
            get { return graphItemHeight; }
            set
            {
                graphItemHeight = value;
                OnPropertyChanged("GraphItemHeight");
            }
        }
        int graphItemHeight;

        /// <summary>
        /// Включить ось для binar канала
        /// </summary>
        public bool BinarAxisVisible
        {
            get { return binarAxisVisible; }
            set 
            {
                if (binarAxisVisible == value)
                    return;
                binarAxisVisible = value;
                OnPropertyChanged("BinarAxisVisible");
            }
        }
         bool binarAxisVisible;

        /// <summary>
        /// Провайдер меток двух булевых значений
        /// </summary>
         public NumericLabelProvider BinLabProvider
         {
             get { return binLabProvider; }
             set 
             {
                 // For on/off channels GraphViewModel stores a BinarLabelProvider here, and a
                 // plain NumericLabelProvider otherwise.
                 if (binLabProvider == value)
                     return;
                 binLabProvider = value;
                 OnPropertyChanged("BinLabProvider");
             }
         }
         NumericLabelProvider binLabProvider;

         /// <summary>
         /// Идентификатор вертикальной оси
         /// </summary>
         public string AxisID
         {
             // GraphViewModel switches this from "analogAxis" to "binarAxis" for on/off channels.
             get { return axisID; }
             set 
             {
                 if (axisID == value)
                     return;
                 axisID = value;
                 OnPropertyChanged("AxisID");
             }
         }
         string axisID;

         public bool IsGraphItemVisible
         {
             get { return isGraphItemVisible; }
             set 
             {
                 isGraphItemVisible = value;
                 OnPropertyChanged("IsGraphItemVisible");
             }
         }
         bool isGraphItemVisible;

        #endregion

        #region Methods

        /// <summary>
        ///  добавить значение в серию
        /// </summary>
        /// <param name="channelViewModel"></param>
        /// <param name="aIsInterrupt"></param>
        internal void NewDataValue(ChannelViewModel channelViewModel, bool aIsInterrupt)
        {
            // Takes the channel's latest decoded reading; a null reading is treated as no value.
            ChannelCurrentMeasuredDataDecoded aValue = channelViewModel.ChannelCurrentMeasuredData;
            DateTime pointDT = aValue != null ? aValue.ValuePCTime : DateTime.Now;
            // Same shift as in the combined chart. Example: with the last point at 12:00:10, an
            // interrupt stamped 12:00:10 becomes 12:00:11 and is appended as NaN.
            if (aIsInterrupt)
            {
                if (ChannelDataSeries.XMax.CompareTo(pointDT) != -1)
                {
                    pointDT = pointDT.AddSeconds(1);
                }
                else
                    pointDT = pointDT.AddSeconds(-1);
            }
            // Alarm tracking and the point both depend on this check, so a dropped timestamp never
            // opens or closes an alarm range.
            if (ChannelDataSeries.XMax.CompareTo(pointDT) == -1)
            {
                // Interrupts and missing readings leave the colors and alarm ranges unchanged.
                if (!aIsInterrupt && aValue != null)
                {
                    if (aValue.IsAlarm)
                    {
                        ChanGraphColor.Mode = ChannelGraphColorMode.alarm;
                        // LastValueInAlarm makes range creation edge-triggered. A range opens at
                        // this reading's time only on the first alarmed reading after a normal
                        // one, and the list is then trimmed to the provider's limit.
                        if (AlarmPaPro.LastValueInAlarm == false)
                        {
                            AlarmRange alarmRange = new AlarmRange(pointDT);
                            AlarmPaPro.AlarmRanges.Add(alarmRange);
                            AlarmPaPro.ClearAlarmRangesToLimit();
                            AlarmPaPro.LastValueInAlarm = true;
                        }
                    }
                    else
                    {
                        // On the first normal reading after an alarm, the newest range is closed
                        // at this reading's time. The index check skips the close when the list is
                        // empty.
                        if (AlarmPaPro.LastValueInAlarm == true)
                        {
                            int index = AlarmPaPro.AlarmRanges.Count - 1;
                            if (index >= 0)
                            {
                                AlarmPaPro.AlarmRanges[index].EndPoint.X = pointDT;
                            }
                            AlarmPaPro.LastValueInAlarm = false;
                        }
                        // Error colors appear only for a reading that is not in alarm, so an
                        // alarmed reading in error keeps the alarm colors.
                        if (aValue.Actual.State == FloatStateEnum.VAL_STATE_ERR)
                        {
                            ChanGraphColor.Mode = ChannelGraphColorMode.error;
                        }
                        else
                        {
                            ChanGraphColor.Mode = ChannelGraphColorMode.value;
                        }
                    }
                }
                // Interrupts, missing readings and error readings become NaN gaps. An alarmed
                // reading that is not in error still plots its value.
                if (aIsInterrupt || (aValue == null) || aValue.Actual.State == FloatStateEnum.VAL_STATE_ERR)
                {
                    ChannelDataSeries.Append(pointDT, double.NaN);
                }
                else
                {
                    ChannelDataSeries.Append(pointDT, aValue.Actual.Value);
                }
            }
        }

        /// <summary>
        /// обновить интервал времени
        /// </summary>
        /// <param name="newRange"></param>
        public void RefreshRange(DateRange newRange)
        {
            // Only the visible window changes; points and alarm ranges stay.
            XRange = newRange;
        }

        #region IDisposable Support

        #region IDisposable Support
        // Flag: Has Dispose already been called?
        private bool disposedValue = false;

        // This code added to correctly implement the disposable pattern.
        protected virtual void Dispose(bool disposing)
        {
            // The flag makes repeated calls harmless. Points are cleared only on an explicit
            // Dispose, not on the finalizer path.
            if (!disposedValue)
            {
                if (disposing)
                {
                    this.ChannelDataSeries.Clear();
                }

                disposedValue = true;
            }
        }

        ~ChanByChanChartViewModel()
        {
            // Не изменяйте этот код. Разместите код очистки выше, в методе Dispose(bool disposing).
            Dispose(false);
        }

        // Этот код добавлен для правильной реализации шаблона высвобождаемого класса.
        public void Dispose()
        {
            // Не изменяйте этот код. Разместите код очистки выше, в методе Dispose(bool disposing).
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

        #endregion


        #endregion

    }

    #endregion
    #region ChannelGraphColor

    /// <summary>
    /// Цвет графика Актуальный и Альтернативный
    /// </summary>
    public class ChannelGraphColor : ViewModelBase
    {

        #region Constructor

        /// <summary>
        /// Assigning Mode already sets both brushes through SetColorMode, so the next two lines set
        /// the same colors again.
        /// </summary>
        public ChannelGraphColor()
        {
            this.Mode = ChannelGraphColorMode.value;
            AlarmColorHeader = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 66, 155, 195));
            AlarmColorContent = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 208, 229, 250));
        }

        #endregion

        #region Public properties
        
        /// <summary>
        /// Every assignment, even of the same mode, raises Mode and replaces both brushes with new
        /// instances. Each brush replacement raises its own change notification.
        /// </summary>
        public ChannelGraphColorMode Mode
        {
            get { return mode; }
            set
            {
                mode = value;
                OnPropertyChanged("Mode");
                SetColorMode();
            }
        }
        ChannelGraphColorMode mode;

        public SolidColorBrush AlarmColorHeader
        {
            get { return alarmColorHeader; }
            set
            {
                alarmColorHeader = value;
                OnPropertyChanged("AlarmColorHeader");
            }
        }
        SolidColorBrush alarmColorHeader;

        public SolidColorBrush AlarmColorContent
        {
            get { return alarmColorContent; }
            set
            {
                alarmColorContent = value;
                OnPropertyChanged("AlarmColorContent");
            }
        }
        SolidColorBrush alarmColorContent;

        #endregion

        #region Private methods

        /// <summary>
        /// Смена цветовых характеристик графика
        /// </summary>
        void SetColorMode()
        {
            // The normal mode restores the constructor's pair, alarm uses salmon tones, and error
            // uses greys. Any other mode keeps the current brushes.
            switch (Mode)
            {
                case ChannelGraphColorMode.value:
                    AlarmColorHeader = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 66, 155, 195));
                    AlarmColorContent = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 208, 229, 250));
                    break;
                case ChannelGraphColorMode.alarm:
                    AlarmColorHeader = new SolidColorBrush(System.Windows.Media.Colors.Salmon);
                    AlarmColorContent = new SolidColorBrush(System.Windows.Media.Colors.LightSalmon);
                    break;
                case ChannelGraphColorMode.error:
                    AlarmColorHeader = new SolidColorBrush(System.Windows.Media.Colors.Silver);
                    AlarmColorContent = new SolidColorBrush(System.Windows.Media.Colors.LightGray);
                    break;
                default:
                    break;
            }
        }

        #endregion
    }

    #endregion
    public class GraphViewModel : ViewModelBase, IDisposable
    {

        #region Constructors

        /// <summary>
        /// The fields are set before Initialization because it passes the dispatcher, DisplayModel
        /// and SettingsViewModel on to the combined chart.
        /// </summary>
        public GraphViewModel(Dispatcher aDispatcher, DisplayModel aDisplayModel, SettingsViewModel aSettingsViewModel)
        {
            DisplayModel = aDisplayModel;
            SettingsViewModel = aSettingsViewModel;
            dispatcher = aDispatcher;
            Initialization();
        }

        void Initialization()
        {
            // The combined chart is created once, and the channel map starts empty.
            allInOneVM = new AllInOneViewModel(dispatcher, this.DisplayModel, SettingsViewModel);

            channelToChanByChanChartRelations = new Dictionary<ChannelViewModel, ChanByChanChartViewModel>();
        }

        void ReleaseGraphs()
        {
            // Disposes the combined chart and empties the channel map.
            AllInOneVM.Dispose();
            ChannelToChanByChanChartRelations.Clear();
        }

        /// <summary>
        /// зарегистрировать канал для графиков
        /// </summary>
        /// <param name="channelViewModel"></param>
        /// <returns></returns>
        public ChanByChanChartViewModel RegistryChannelToGraph(ChannelViewModel channelViewModel)
        {
            // The chart title and the on/off descriptions come from the device configuration,
            // looked up by channel number.
            Configuration.Types.Configuration conf = channelViewModel.DeviceSettings.Configuration;
            ChanByChanChartViewModel chart = new ChanByChanChartViewModel(conf.GetChannelDescriptionExt(channelViewModel.ChannelConfiguration.Number), Colors.Blue);
            string stateTrueDesc, stateFalseDesc;
            // The returned bool decides whether the channel is on/off. Setting IsBinar also turns
            // on the on/off axis.
            chart.IsBinar = conf.GetChannelBinaryDescription(channelViewModel.ChannelConfiguration.Number, out stateTrueDesc, out stateFalseDesc);
            if (chart.IsBinar)
            {
                chart.AxisID = "binarAxis";
                chart.BinLabProvider = new BinarLabelProvider(); 
                (chart.BinLabProvider as BinarLabelProvider).AddBinarStates(stateTrueDesc, stateFalseDesc);
            }
            else
            {
                chart.BinLabProvider = new NumericLabelProvider();
            }
            // The order is combined chart, then map, then events, so both targets know the channel
            // before its first event arrives. A channel may be registered only once:
            // Dictionary.Add throws ArgumentException for a key already present.
            allInOneVM.NewChannel(channelViewModel);
            ChannelToChanByChanChartRelations.Add(channelViewModel, chart);

            // The channel now holds references to this view model's handlers until
            // UnRegistryChannelToGraph detaches them.
            channelViewModel.InterruptEvent += ChannelViewModel_InterruptEvent;
            channelViewModel.NewValueEvent += ChannelViewModel_NewValueEvent;
            return chart;
        }

        /// <summary>
        /// отменить регистрацию  канала для графиков
        /// </summary>
        /// <param name="channelViewModel"></param>
        public void UnRegistryChannelToGraph(ChannelViewModel channelViewModel)
        {
            // Handlers are detached first so no further readings reach a chart that is being
            // removed. Detaching a handler that was never attached does nothing.
            channelViewModel.InterruptEvent -= ChannelViewModel_InterruptEvent;
            channelViewModel.NewValueEvent -= ChannelViewModel_NewValueEvent;
            allInOneVM.RemoveChannel(channelViewModel);
            ChanByChanChartViewModel chart;
            // A channel not in the map is skipped. A found chart is removed and disposed, which
            // clears its points.
            if (ChannelToChanByChanChartRelations.TryGetValue(channelViewModel, out chart))
            {
                ChannelToChanByChanChartRelations.Remove(channelViewModel);
                chart.Dispose(); 
            }
        }

        /// <summary>
        /// Событие получения нового значения
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ChannelViewModel_NewValueEvent(object sender, EventArgs e)
        {
            // The combined chart is updated first. A channel missing from the map still reaches
            // the combined chart.
            ChannelViewModel channelViewModel = sender as ChannelViewModel;
            allInOneVM.NewDataValue(channelViewModel, false);
            ChanByChanChartViewModel chart;
            if (ChannelToChanByChanChartRelations.TryGetValue(channelViewModel, out chart))
            {
                chart.NewDataValue(channelViewModel, false);
            }
        }

        /// <summary>
        ///  событие прерывания получения значений для графиков
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ChannelViewModel_InterruptEvent(object sender, EventArgs e)
        {
            ChannelViewModel channelViewModel = sender as ChannelViewModel;
            // The same path as a new value, but with the interrupt flag set, so both charts append
            // a NaN gap point instead of a reading.
            allInOneVM.NewDataValue(channelViewModel, true);
            ChanByChanChartViewModel chart;
            if (ChannelToChanByChanChartRelations.TryGetValue(channelViewModel, out chart))
            {
                chart.NewDataValue(channelViewModel, true);
            }
        }

        /// <summary>
        /// обновить интервал времени для всех графиков
        /// </summary>
        /// <param name="newRange"></param>
        public void RefreshRange(DateRange newRange)
        {
            // One window object is shared by the combined chart and every per-channel chart.
            AllInOneVM.RefreshRange(newRange);
            foreach (ChanByChanChartViewModel item in ChannelToChanByChanChartRelations.Values)
            {
                item.RefreshRange(newRange);
            }
        }

        #endregion


        #region Public properties

        /// <summary>
        /// Модель дисплея
        /// </summary>
        public DisplayModel DisplayModel { get; private set; }

        /// <summary>
        /// Модель соответствия каналов и графиков
        /// </summary>
        public Dictionary<ChannelViewModel, ChanByChanChartViewModel> ChannelToChanByChanChartRelations
        {
            // The event handlers and RefreshRange always use whichever map is currently assigned
            // here.
            get { return channelToChanByChanChartRelations; }
            set
            {
                channelToChanByChanChartRelations = value;
                OnPropertyChanged("ChannelToChanByChanChartRelations");
            }
        }
        Dictionary<ChannelViewModel, ChanByChanChartViewModel> channelToChanByChanChartRelations;

        /// <summary>
        /// View Model объединенного графика
        /// </summary>
        public AllInOneViewModel AllInOneVM
        {
            get { return allInOneVM; }
            set 
            {
                if (allInOneVM == value)
                    return;
                allInOneVM = value;
                OnPropertyChanged("AllInOneVM");
            }
        }
        AllInOneViewModel allInOneVM;

        /// <summary>
        /// Настройки
        /// </summary>
        public SettingsViewModel SettingsViewModel { get; private set; }

        #endregion

        #region Privates

        /// <summary>
        /// Used only to pass on to the combined chart in Initialization.
        /// </summary>
        Dispatcher dispatcher;

        #endregion

        #region IDisposable

        /// <summary>
        /// Disposes only the combined chart. Per-channel charts are disposed one by one in
        /// UnRegistryChannelToGraph.
        /// </summary>
        public void Dispose()
        {
            AllInOneVM.Dispose();
        }

        #endregion

    }
}

/*
 * Presents one multilogger device: builds an input view model for each configured input that has a
 * displayable channel, plus one for calculated channels, and feeds each new measurement to them.
 * NewDisplayData compares the configuration number, redraws when the channel settings differ,
 * decodes the response into the shared decoded-data object, pushes it to the inputs and then
 * refreshes alarm, memory, logging and clock state from the device state bits. Erase requests from
 * channels and from ResetMinMaxValuesCommand leave through EraseMinMaxValuesDelegate, and min/max
 * marks are requested through RefreshMinMaxTimeMarkDelegate until NewMinMaxTimeMarks supplies
 * them. The inputs collection is changed only inside mainDispatcher.Invoke calls under
 * lockerInputs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using Melvitia.Configuration.Types;
using Melvitia.Configuration.Types.Multilogger;
using Melvitia.CommService.Common;
using Melvitia.Display.Models;
using Melvitia.Types;
using Melvitia.VisionDataModel;
using Melvitia.Types.CurrentMeasuredData.Multilogger;
using System.Windows.Threading;
using Melvitia.CommService.Common.OperationThreads.Multilogger;
using Melvitia.Display.ViewModels.Graphs;
using System.Collections;
using Melvitia.GUICompoment.MVVMCommon;
using Melvitia.Utils.ConvertUtils;
using Melvitia.ServiceUtils.EventHandlers;
using Melvitia.ServiceUtils;
using Melvitia.Display.Resources;

namespace Melvitia.Display.ViewModels.MultiLogger {
    public class MultiloggerViewModel : DeviceViewModel, IMinMaxMarks {

        /// <summary>
        /// Invoked from NewDisplayData with SerialNumber.ToBCDInt() while
        /// DeviceSettings.NeedMinMaxTimeMarks is set; NewMinMaxTimeMarks clears that flag, which
        /// stops the requests.
        /// </summary>
        internal EventHandler<DeviceEventArgs> RefreshMinMaxTimeMarkDelegate;
        /// <summary>
        /// Each element is either a real input with a non-null MultiloggerInputConfiguration or the
        /// single calculated-channels group, which Load adds last.
        /// </summary>
        private ObservableCollection<InputViewModel> inputs;
        /// <summary>
        /// Created in Initialization; Load, Clear, the dashboard methods, NewDisplayData and
        /// Refresh lock on it.
        /// </summary>
        private  object lockerInputs;
        private string description;
        /// <summary>
        /// Written by the NewTimeEvent handler of deviceTimer, not from the PC clock directly.
        /// </summary>
        private DateTime time;
        private Byte ramOccupation;
        private bool isMeasuredErrorAlarm;
        private bool isExternalPowerAlarm;
        private bool isConfigurationAlarm;
        private bool isMemoryLimitAlarm;
        private bool isSelftestErrorAlarm;
        private bool alarmOut;
        private bool acousticAlarm;
        private bool isLogging;
        private bool isRTCLowVoltage;
        /// <summary>
        /// Configuration number captured in Load; NewDisplayData compares each incoming
        /// configuration against it.
        /// </summary>
        private Byte nconf;
        /// <summary>
        /// Created lazily by refreshAState on the first measurement and resynchronized on each
        /// later one.
        /// </summary>
        private DeviceDateTimeTimer deviceTimer;
        private bool isDisposed;
        /// <summary>
        /// Receives a warning when an incoming configuration with different channel settings forces
        /// a redraw.
        /// </summary>
        internal event LogMessageEventHandler LogMessageEvent;

        #region Public properties
        public override CommonData VisionDeviceData { get { return DisplayModel.VisionData.MultiLoggerData; } }
        public ConfigurationMultiLogger ConfigurationMultiLogger { get { return DeviceSettings.Configuration as ConfigurationMultiLogger; } }
        public MultiloggerCurrentMeassuredDataDecoded MultiloggerCurrentMeassuredData { get { return DeviceCurrentMeasuredData as MultiloggerCurrentMeassuredDataDecoded; } }
        public ObservableCollection<InputViewModel> Inputs { get { return inputs; } }
        
        public String Description { 
            get { return description; } 
            set {
                    description = value;
                    OnPropertyChanged("Description");
                }
        }
        public DateTime Time { 
            get { return time; } 
            set {
                    time = value;
                    OnPropertyChanged("Time");
                }
        }
        /// <summary>
        /// Like Time, Description and IsLogging, this notifies on every assignment even when the
        /// value is unchanged, so each refreshAState call raises it.
        /// </summary>
        public Byte RamOccupation
        {
            get { return ramOccupation; }
            set
            {
                    ramOccupation = value;
                    OnPropertyChanged("RamOccupation");
                }
        }
        public bool IsLogging { 
            get { return isLogging; }
            set { 
                isLogging = value;
                OnPropertyChanged("IsLogging");
            }
        }
        /// <summary>
        /// Notifies only on a real change and, unlike the four alarms below, does not raise
        /// IsSystemAlarm, because it is not part of that sum.
        /// </summary>
        public bool IsMemoryLimitAlarm { 
            get { return isMemoryLimitAlarm; }
            set {
                if (isMemoryLimitAlarm != value)
                {
                    isMemoryLimitAlarm = value;
                    OnPropertyChanged("IsMemoryLimitAlarm");
                }
            }
        }
        /// <summary>
        /// This and the next three setters notify only on a real change and also raise
        /// IsSystemAlarm, whose getter ORs these four flags.
        /// </summary>
        public bool IsConfigurationAlarm { 
            get { return isConfigurationAlarm; }
            set {
                    if (isConfigurationAlarm != value)
                    {
                        isConfigurationAlarm = value;
                        OnPropertyChanged("IsConfigurationAlarm");
                        OnPropertyChanged("IsSystemAlarm");
                    }
                }
        }
        public bool IsExternalPowerAlarm { 
            get { return isExternalPowerAlarm; }
            set {
                    if (isExternalPowerAlarm != value)
                    {
                        isExternalPowerAlarm = value;
                        OnPropertyChanged("IsExternalPowerAlarm");
                        OnPropertyChanged("IsSystemAlarm");
                    }
                }
        }
        public bool IsMeasuredErrorAlarm { 
            get { return isMeasuredErrorAlarm; }
            set
            {
                if (isMeasuredErrorAlarm != value)
                {
                    isMeasuredErrorAlarm = value;
                    OnPropertyChanged("IsMeasuredErrorAlarm");
                    OnPropertyChanged("IsSystemAlarm");
                }
            }
        }
        public bool IsSelftestErrorAlarm {
            get { return isSelftestErrorAlarm; }
            set
            {
                if (isSelftestErrorAlarm != value)
                {
                    isSelftestErrorAlarm = value;
                    OnPropertyChanged("IsSelftestErrorAlarm");
                    OnPropertyChanged("IsSystemAlarm");
                }
            }
        }
        /// <summary>
        /// True when any of the measured-error, external-power, configuration or self-test alarms
        /// is set, e.g. only bit 12 set in DeviceState gives true; memory-limit, RTC and acoustic
        /// flags do not count.
        /// </summary>
        public bool IsSystemAlarm { 
            get {
                    return (IsMeasuredErrorAlarm | IsExternalPowerAlarm | IsConfigurationAlarm | IsSelftestErrorAlarm);
                }
        }
        /// <summary>
        /// Notifies on every assignment, as do IsRTCLowVoltage and IsAlarmOut.
        /// </summary>
        public bool IsAcousticAlarm { 
            get { return acousticAlarm; }
            set {
                    acousticAlarm = value;
                    OnPropertyChanged("IsAcousticAlarm");
                }
        }
        public bool IsRTCLowVoltage {
            get { return isRTCLowVoltage; }
            set
            {
                isRTCLowVoltage = value;
                OnPropertyChanged("IsRTCLowVoltage");
            }
        }
        public bool IsAlarmOut { 
            get { return alarmOut; }
            set {
                    alarmOut = value;
                    OnPropertyChanged("IsAlarmOut");
                }
        }
        /// <summary>
        /// This and IsVisbleMute return false until a configuration exists; after that ConfUtils
        /// decides from the multilogger configuration.
        /// </summary>
        public override bool IsVisbleDeactivate { get {
                if (Configuration == null) return false;
                return Melvitia.Configuration.Types.ConfUtils.IsMultiloggerVisbleDeactivate(Configuration as ConfigurationMultiLogger);
            } }

        public override bool IsVisbleMute { get {
                if (Configuration == null) return false;
                return Melvitia.Configuration.Types.ConfUtils.IsMultiloggerVisbleMute(Configuration as ConfigurationMultiLogger);
            } }
        #endregion

        public MultiloggerViewModel(Dispatcher aMainDispatcher, DisplayModel aDisplayModel, GraphViewModel aGraphViewModel, DeviceDisplaySettingsModel deviceSettings)
            : base(aMainDispatcher, aDisplayModel, aGraphViewModel, deviceSettings)
        {

        }

        #region Private methods
        private void initCommands()
        {
            // The request carries the device serial number in BCD-converted form and a BitArray
            // with all 16 bits set; it is dropped if no delegate is attached.
            ResetMinMaxValuesCommand = new RelayCommand((o) =>
            {
                if (EraseMinMaxValuesDelegate != null)
                    EraseMinMaxValuesDelegate.Invoke(this, new EraseMinMaxValuesEventArgs(DeviceSettings.Configuration.SerialNumber.ToBCDInt(), new BitArray(16, true)));
            });
        }

        #endregion
        #region Override methods

        /// <summary>
        /// Creates the min/max marks model, the inputs collection with its lock, and the reset
        /// command; Load, Clear and every locked walk over inputs need these to exist first.
        /// </summary>
        protected override void Initialization()
        {
            MinMaxTimeDeviceMarks = new MinMaxTimeMarksDeviceModel(17);
            inputs = new ObservableCollection<InputViewModel>();
            lockerInputs = new object();
            initCommands();
        }
        /// <summary>
        /// MultiloggerCurrentMeassuredData reads this back through an as-cast, so Load and
        /// NewDisplayData depend on it being this decoded type.
        /// </summary>
        protected override void SetDeviceCurrentMeasuredData()
        {
            DeviceCurrentMeasuredData = new MultiloggerCurrentMeassuredDataDecoded();
        }
        /// <summary>
        /// Captures nconf and the description, then rebuilds the inputs on the main dispatcher so
        /// the ObservableCollection raises its change notifications on that thread. Invoke is
        /// synchronous, so the notifications at the end run after the list is complete.
        /// </summary>
        protected override void Load()
        {
            this.nconf = ConfigurationMultiLogger.ConfNumber;
            Description = ConfigurationMultiLogger.DeviceDescription;
            mainDispatcher.Invoke(new Action(() =>
                {
                    lock (lockerInputs)
                    {
                        int i = 0;
                        bool inputHasChannel = false;
                        foreach (DeviceInput aInput in ConfigurationMultiLogger.Inputs)
                        {
                            i = 0;
                            inputHasChannel = false;
                            // Inputs whose probe value is 0 get no view model at all.
                            if (aInput.Probe.DataValue != 0)
                            {
                                // Stops at the first channel that is enabled in the settings,
                                // belongs to this input and is not calculated; an input whose only
                                // enabled channels are calculated is skipped, since the calculated
                                // group shows those channels.
                                while ((i < ConfigurationMultiLogger.Channels.Count) && (inputHasChannel == false))
                                {
                                    if ((DeviceSettings.Channels.Contains(ConfigurationMultiLogger.Channels[i].Number)) &&
                                        (ConfigurationMultiLogger.Channels[i].Input == aInput.Number) &&
                                        (!Melvitia.Configuration.Types.ConfUtils.IsMultiloggerChannelCalculated(ConfigurationMultiLogger.Channels[i].Type.DataValue)))
                                        inputHasChannel = true;
                                    i++;
                                }
                                if (inputHasChannel == true)
                                {
                                    InputViewModel input = new InputViewModel(mainDispatcher, DisplayModel, GraphViewModel, DeviceSettings, aInput, MultiloggerCurrentMeassuredData, MinMaxTimeDeviceMarks);
                                    input.EraseMinMaxValuesEvent += (sender, e) =>
                                    {
                                        if (EraseMinMaxValuesDelegate != null)
                                            EraseMinMaxValuesDelegate.Invoke(sender, e);
                                    };
                                    inputs.Add(input);
                                }
                            }
                        }
                        // Second scan: one enabled calculated channel anywhere in the
                        // configuration is enough to add the calculated group.
                        bool found = false;
                        i = 0;
                        while ((found == false) && (i < ConfigurationMultiLogger.Channels.Count))
                        {
                            if ((DeviceSettings.Channels.Contains(ConfigurationMultiLogger.Channels[i].Number)) && Melvitia.Configuration.Types.ConfUtils.IsMultiloggerChannelCalculated(ConfigurationMultiLogger.Channels[i].Type.DataValue))
                                found = true;
                            i++;
                        }
                        if (found == true)
                        {
                            // Passing a null input configuration is what makes InputViewModel load
                            // the calculated channels and use CALCULATED_INPUT_NUMBER as its
                            // dashboard key.
                            InputViewModel input = new InputViewModel(mainDispatcher, DisplayModel, GraphViewModel, DeviceSettings, null, MultiloggerCurrentMeassuredData, MinMaxTimeDeviceMarks);
                            input.EraseMinMaxValuesEvent += (sender, e) =>
                                {
                                    if (EraseMinMaxValuesDelegate != null)
                                        EraseMinMaxValuesDelegate.Invoke(sender, e);
                                };
                            inputs.Add(input);
                        }
                        // Restores tile mode from the saved dashboard list; because the setter
                        // writes back, it calls Add or Remove on DeviceSettings for the very state
                        // it just read there.
                        foreach (InputViewModel input in inputs)
                        {
                            if (input.MultiloggerInputConfiguration !=null)
                                input.IsDashBoardTile = DeviceSettings.InputsAsDashBoard.Contains(input.MultiloggerInputConfiguration.Number);
                            else 
                                input.IsDashBoardTile = DeviceSettings.InputsAsDashBoard.Contains(DisplaySettingsConst.CALCULATED_INPUT_NUMBER);
                        }
                    }
                }), new object[0]);
            // Raised after the dispatcher work, so bindings read these flags against the newly
            // loaded configuration.
            OnPropertyChanged("HasCounter");
            OnPropertyChanged("IsVisbleDeactivate");
            OnPropertyChanged("IsVisbleMute");
        }

        /// <summary>
        /// Disposes every input, and through it each of its channels, before emptying the list, on
        /// the dispatcher as Load does.
        /// </summary>
        protected override void Clear() {
            mainDispatcher.Invoke(new Action(() =>
            {
                lock(lockerInputs)
                {
                    foreach (InputViewModel input in inputs)
                        input.Dispose();

                    this.inputs.Clear();
                }
            }), new object[0]);
        }

        /// <summary>
        /// Flattens the channels of all inputs, in input order, into a new list; the list is fresh
        /// but the channel objects are the ones the inputs hold.
        /// </summary>
        public override List<ChannelViewModel> GetChannels()
        {
            List<ChannelViewModel> chan = new List<ChannelViewModel>();
            foreach (var item in inputs)
            {
                foreach (var chn in item.Channels)
                {
                    chan.Add(chn);
                }
            }
            return chan;
        }

        /// <summary>
        /// Each of the three dashboard modes fans out to every input under lockerInputs.
        /// </summary>
        internal override void SetDashBoardTiles()
        {
            lock (lockerInputs)
            {
                foreach (InputViewModel input in inputs)
                {
                    input.SetDashBoardTiles();
                }
            }
        }

        internal override void SetDashBoardLines()
        {
            lock (lockerInputs)
            {
                foreach (InputViewModel input in inputs)
                {
                    input.SetDashBoardLines();
                }
            }
        }

        internal override void SetDashBoardGraphs()
        {
            lock (lockerInputs)
            {
                foreach (InputViewModel input in inputs)
                {
                    input.SetDashBoardGraphs();
                }
            }
        }

        /// <summary>
        /// Expects a ConfigurationMultiLogger and a MultiloggerReadCurrentMeasuredDataResponseData;
        /// any other type turns the as-casts into null and the next dereference throws.
        /// </summary>
        public override void NewDisplayData(Configuration.Types.Configuration configuration, CommService.Common.IReadCurrentMeasuredResponseData currentMeasuredData, DateTime valuePCTime)
        {
            ConfigurationMultiLogger configurationMultiLogger = configuration as ConfigurationMultiLogger;
            // A new configuration number alone does not redraw; only differing channel settings
            // do, and then a warning is logged with the serial number or the text "null". Either
            // way the new configuration is stored.
            if (nconf != configurationMultiLogger.ConfNumber)
            {
                if (!ConfigurationMultiLogger.IsSameChannelsSettings(configurationMultiLogger))
                {
                    this.Configuration = configurationMultiLogger;
                    this.ReDraw();
                    if (LogMessageEvent != null)
                    {
                        string str = String.Format(StrLocal.LogMessageEvent1,
                            configurationMultiLogger.SerialNumber != null ? configurationMultiLogger.SerialNumber.ToString() : "null");
                        LogMessageEvent.Invoke(this, new LogMessageEventArgs(LogTypeEnum.Warning, str, null));
                    }
                }
                this.Configuration = configurationMultiLogger;
            }

            MultiloggerReadCurrentMeasuredDataResponseData responseData = currentMeasuredData as MultiloggerReadCurrentMeasuredDataResponseData;
            // Decoding has to precede the input loop, because every channel reads its values from
            // this shared object.
            MultiloggerCurrentMeassuredData.ComputeValues(responseData.data, valuePCTime);
            lock (lockerInputs)
            {
                foreach (InputViewModel input in inputs)
                {
                    input.NewDisplayData();
                }
            }
            //Alarm
            IsAlarm = (MultiloggerCurrentMeassuredData.Alarm1 != 0 || MultiloggerCurrentMeassuredData.Alarm2 != 0);
            // IsAlarm just above is true when either alarm word is nonzero, e.g. Alarm1 0 and
            // Alarm2 4 gives true; this call then maps the remaining state bits.
            refreshAState(MultiloggerCurrentMeassuredData);

            // Requests marks on each measurement until NewMinMaxTimeMarks clears
            // NeedMinMaxTimeMarks.
            if (DeviceSettings.NeedMinMaxTimeMarks && RefreshMinMaxTimeMarkDelegate != null)
                RefreshMinMaxTimeMarkDelegate.Invoke(this, new DeviceEventArgs(DeviceSettings.Configuration.SerialNumber.ToBCDInt()));
        }

        /// <summary>
        /// The timer is created on the first sample from the device time paired with the local
        /// time, then only resynchronized with both; its NewTimeEvent writes Time.
        /// </summary>
        private void refreshAState(MultiloggerCurrentMeassuredDataDecoded meassuredData) {
            if (deviceTimer == null)
            {
                deviceTimer = new DeviceDateTimeTimer(meassuredData.DeviceTime, DateTime.Now);
                deviceTimer.NewTimeEvent += (sender, e) => {
                    this.Time = e.Time;
                };
                deviceTimer.Start();
            }
            else
                deviceTimer.ActualizeLastTimeReaded(meassuredData.DeviceTime, DateTime.Now);
            // Each flag reads one bit of DeviceState: 7 logging, 8 RTC low voltage, 9 external
            // power, 10 self-test, 11 measured error, 12 configuration, 13 memory limit, 14 alarm
            // out and 15 acoustic.
            IsRTCLowVoltage = meassuredData.DeviceState.GetBit(8);
            // Copied straight from MemoryState with no scaling.
            RamOccupation = meassuredData.MemoryState;
            IsAcousticAlarm = meassuredData.DeviceState.GetBit(15);
            IsAlarmOut = meassuredData.DeviceState.GetBit(14);
            IsExternalPowerAlarm = meassuredData.DeviceState.GetBit(9);
            IsSelftestErrorAlarm = meassuredData.DeviceState.GetBit(10);
            IsMeasuredErrorAlarm = meassuredData.DeviceState.GetBit(11);
            IsConfigurationAlarm = meassuredData.DeviceState.GetBit(12);
            IsMemoryLimitAlarm = meassuredData.DeviceState.GetBit(13);
            IsLogging = meassuredData.DeviceState.GetBit(7);
        }

        /// <summary>
        /// Updates the model instance the inputs already hold, so they see the new marks; clearing
        /// the flag stops the requests in NewDisplayData.
        /// </summary>
        public void NewMinMaxTimeMarks(MinMaxTimeMarksDeviceModel aMultiLoggerMinMaxTimeMarksModel)
        {
            MinMaxTimeDeviceMarks.UpdateMinMaxMarksValue(aMultiLoggerMinMaxTimeMarksModel);
            DeviceSettings.NeedMinMaxTimeMarks = false;
        }
        /// <summary>
        /// Shows all inputs' values again without new data.
        /// </summary>
        internal override void Refresh()
        {
            lock (lockerInputs)
            {
                foreach (var input in inputs)
                    input.Refresh();
            }
        }
        #endregion

        #region IDisposable methods

        /// <summary>
        /// Clear disposes the inputs through the dispatcher, then the timer is disposed; the
        /// finalizer path skips both, and isDisposed makes repeat calls no-ops.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!this.isDisposed)
            {
                if (disposing)
                {
                    Clear();
                    if (deviceTimer != null)
                        deviceTimer.Dispose();
                }

                this.isDisposed = true;
            }
        }

        public override void Dispose()
        {
            // No cambie este código. Coloque el código de limpieza en el método "Dispose(bool disposing)".
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }
        ~MultiloggerViewModel()
        {
            // No cambie este código. Coloque el código de limpieza en el método "Dispose(bool disposing)".
            Dispose(disposing: false);
        }

        #endregion
    }
}

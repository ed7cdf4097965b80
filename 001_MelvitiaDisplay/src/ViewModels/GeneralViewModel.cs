/*
 * Top-level display view model that keeps the list of device view models and routes incoming
 * measurement frames to them. NewDisplayData creates a view model the first time a configured
 * serial number sends data, wires its delegates to this class's delegates and adds it on the main
 * dispatcher. After that, each frame goes to the matching device. Refresh slides the shared
 * graph's time window and refreshes every device. Settings changes dispose devices that are no
 * longer configured and redraw the rest. Access to the devices collection is guarded by
 * lockerDevices.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Threading;

using Melvitia.Configuration.Types;
using Melvitia.Configuration.Types.Multilogger;
using Melvitia.Display.Models;
using Melvitia.Configuration.Types.RSLogger;
using Melvitia.Configuration.Types.ULogger;
using Melvitia.Display.ViewModels.MultiLogger;
using Melvitia.Display.ViewModels.Graphs;
using Melvitia.Display.ViewModels.RSLogger;
using Melvitia.Display.ViewModels.ULogger;
using Melvitia.Display.Views;
using Melvitia.Display.Resources;
using Melvitia.Turtle.ControlLibrary.EventHandlers;
using Melvitia.ServiceUtils.EventHandlers;
using Melvitia.CommService.Common;
using Melvitia.ServiceUtils;
using Melvitia.Types;
using Abt.Controls.SciChart;

namespace Melvitia.Display.ViewModels
{
    public class GeneralViewModel : SharedPropertiesViewModel
    {
        #region Data Members
        /// <summary>
        /// Exposed through Devices for binding. It is changed only while lockerDevices is held.
        /// </summary>
        ObservableCollection<DeviceViewModel> devices;
        /// <summary>
        /// Forwarded from each multilogger view model. The wrapper checks this field at call time,
        /// so a handler attached after the device was created still receives calls.
        /// </summary>
        internal EventHandler<DeviceEventArgs> RefreshMinMaxTimeMarkDelegate;
        internal EventHandler<EraseMinMaxValuesEventArgs> EraseMinMaxValuesDelegate;
        internal EventHandler<DeviceEventArgs> DeactivateMemoryAlarmDelegate;
        internal EventHandler<DeviceEventArgs> MuteDelegate;

        /// <summary>
        /// Guards every enumeration and change of devices, so Refresh and settings changes never
        /// walk the list while a device is being added.
        /// </summary>
        object lockerDevices;

        bool isSettingsVisible;
        public bool IsSettingsVisible1
        {
            // Backing accessor without notification; only IsSettingsVisible raises PropertyChanged
            // and ChangeIsSettingsVisibleEvent.
            get { return isSettingsVisible;}set{isSettingsVisible = value;}}
        internal event BoolChangeEventHandler ChangeIsSettingsVisibleEvent;

        bool isMinMaxValuesView;
        public bool IsMinMaxValuesView1
        {
            get { return isMinMaxValuesView;}set{isMinMaxValuesView = value;}}
        internal event BoolChangeEventHandler ChangeIsMinMaxValuesViewEvent;
        internal event LogMessageEventHandler LogMessageEvent;
        bool isFirstData;
        bool hasInput = false;
        /// <summary>
        /// Last GraphRange seen by Refresh. A change forces an immediate range refresh, without
        /// waiting for the interval.
        /// </summary>
        int lastGrapgRange = 0;
        #endregion //Data Members

        #region Constructors
        /// <summary>
        /// The settings view is created here and bound to the given settings view model. Either
        /// applying or closing the settings hides it again.
        /// </summary>
        public GeneralViewModel(Dispatcher aMainDispatcher, DisplaySettingsModel displaySettings,
                                DisplayModel aDisplayModel, GraphViewModel aGraphViewModel,
                                SettingsViewModel aSettingsViewModel) :
            base(aMainDispatcher, aDisplayModel, aGraphViewModel)
        {
            IsFirstData1 = false;
            IsMinMaxValuesView1 = false;
            this.DisplaySettings = displaySettings;
            this.devices = new ObservableCollection<DeviceViewModel>();
            this.lockerDevices = new object();
            this.IsSettingsVisible = false;
            this.SettingsViewModel = aSettingsViewModel;
            SettingsView = new SettingsView();
            SettingsView.DataContext = this.SettingsViewModel;       
            this.SettingsViewModel.ApplySettingsEvent += SettingsViewModel_ApplySettingsEvent;
            this.SettingsViewModel.CloseSettingsEvent += (object sender, EventArgs e) =>
                {
                    this.IsSettingsVisible = false;
                };
            
            // Only the common display settings keep the state panel visible. A custom display also
            // redraws or drops devices whenever its settings change.
            if(!(displaySettings is CommonDisplaySettingsModel))
            {
                this.DisplayModel.IsStatePnlVisible = false;

                if(displaySettings is CustomDisplaySettingsModel)
                {
                    (displaySettings as CustomDisplaySettingsModel).ChangeSettingsEvent += GeneralViewModel_ChangeSettingsEvent;
                }
            }

            // HasInput is computed once at startup and again after each settings change.
            SetHasInput();
        }
        #endregion //Constructors

        #region Properties
        public DisplaySettingsModel DisplaySettings { get; protected set; }

        public ObservableCollection<DeviceViewModel> Devices{ 
            get { return devices;} 
        }

        public bool IsSettingsVisible
        {
            get { return IsSettingsVisible1; }
            set
            {
                // Notifications and ChangeIsSettingsVisibleEvent are raised only on a real change.
                // Setting false in the constructor therefore raises nothing.
                if (IsSettingsVisible1 != value)
                {
                    IsSettingsVisible1 = value;
                    OnPropertyChanged("IsSettingsVisible");
                    if (ChangeIsSettingsVisibleEvent != null)
                    {
                        ChangeIsSettingsVisibleEvent(this, new BoolChangeEventArgs(value));
                    }
                }
            }
        }

        public Views.SettingsView SettingsView { get; private set; }

        public SettingsViewModel SettingsViewModel { get; private set; }

        public bool IsMinMaxValuesView
        {
            get { return IsMinMaxValuesView1; }
            set
            {
                if (IsMinMaxValuesView1 != value)
                {
                    IsMinMaxValuesView1 = value;
                    OnPropertyChanged("IsMinMaxValuesView");
                    if (ChangeIsMinMaxValuesViewEvent != null)
                    {
                        ChangeIsMinMaxValuesViewEvent(this, new BoolChangeEventArgs(value));
                    }
                }
            }
        }

        /// <summary>
        /// Turned true by the first frame from a configured device. Nothing in this class sets it
        /// back to false.
        /// </summary>
        public bool IsFirstData
        {
            get { return IsFirstData1; }
            set
            {
                if (IsFirstData1 != value)
                {
                    IsFirstData1 = value;
                    OnPropertyChanged("IsFirstData");
                }
            }
        }

        public bool IsFirstData1
        {
            get { return isFirstData; }
            set { isFirstData = value; }
        }

        /// <summary>
        /// Notifies on every assignment, even when the value is unchanged.
        /// </summary>
        public bool HasInput
        {
            get{return hasInput;}
            set
            { 
                hasInput = value;
                OnPropertyChanged("HasInput");
            }
        }
        #endregion //Properties

        #region Private And Internal Methods
        /// <summary>
        /// Displaying data requires getting the data form then: Meta Data, Data Lib and other sources. each source is different and requires
        /// a different way of acessing it using different threads and may response in different time.
        /// NewDisplayData adds new device or makes it visible on the screen upon recieving new data.
        /// </summary>
        public void NewDisplayData(Melvitia.Configuration.Types.Configuration configuration, IReadCurrentMeasuredResponseData currentMeasuredData, DateTime valuePCTime)
        {
            // Frames from serial numbers that are not in the display settings are only logged.
            // This check also makes sure the First lookups below find a matching settings entry.
            if(this.DisplaySettings.Devices.Exists(device => device.Configuration.SerialNumber == configuration.SerialNumber))
            {
                if (!this.IsFirstData)
                {
                    this.IsFirstData = true;
                }

                DeviceViewModel deviceVM = null;
                // The device is looked up, created and added on the main dispatcher: first frames of a new
                // device that arrive together create it once, no lookup walks the devices while one is
                // added, and no thread holds lockerDevices while it waits for the dispatcher.
                this.mainDispatcher.Invoke(new System.Action(() =>
                {
                    // The configuration's runtime type decides which device view model is looked
                    // up or created. An unrecognised type leaves deviceVM null, so the frame is
                    // dropped.
                    if(configuration is ConfigurationMultiLogger)
                    {
                        lock(lockerDevices)
                        {
                            // A match needs the same serial and the multilogger view model type. A
                            // device of another type with the same serial is not reused.
                            deviceVM = this.devices.FirstOrDefault(device => device.Configuration.SerialNumber == configuration.SerialNumber && device is MultiLogger.MultiloggerViewModel);
                            if(deviceVM == null)
                            {
                                var deviceSettings = this.DisplaySettings.Devices.First(device => device.Configuration.SerialNumber == configuration.SerialNumber);
                                // Only multiloggers relay min/max time-mark refresh requests. Both
                                // multiloggers and ULoggers forward log messages.
                                deviceVM = new MultiLogger.MultiloggerViewModel(mainDispatcher, DisplayModel, GraphViewModel, deviceSettings);

                                (deviceVM as Melvitia.Display.ViewModels.MultiLogger.MultiloggerViewModel).RefreshMinMaxTimeMarkDelegate = (object sender, DeviceEventArgs e) =>
                                    {
                                        if (RefreshMinMaxTimeMarkDelegate != null)
                                        {
                                            RefreshMinMaxTimeMarkDelegate(sender, e);
                                        }
                                   };

                                (deviceVM as Melvitia.Display.ViewModels.MultiLogger.MultiloggerViewModel).LogMessageEvent += (object sender, LogMessageEventArgs e) =>
                                    {
                                        if (LogMessageEvent != null)
                                        {
                                            LogMessageEvent(sender, e);
                                        }
                                    };
                            }
                        }
                    }
                    else if(configuration is ConfigurationRSLogger)
                    {
                        lock(lockerDevices)
                        {
                            deviceVM = this.devices.FirstOrDefault(device => device.Configuration.SerialNumber == configuration.SerialNumber && device is Melvitia.Display.ViewModels.RSLogger.RSLoggerViewModel);
                            if(deviceVM == null)
                            {
                                var deviceSettings = this.DisplaySettings.Devices.First(device => device.Configuration.SerialNumber == configuration.SerialNumber);
                                // The received configuration is written into the shared settings
                                // before the view model is built. The RSLogger view model
                                // therefore starts from the configuration that came with this
                                // frame.
                                deviceSettings.Configuration = configuration;
                                deviceVM = new RSLogger.RSLoggerViewModel(mainDispatcher, DisplayModel, GraphViewModel, deviceSettings);
                            }
                        }
                    }
                    else if (configuration is ConfigurationULogger)
                    {
                        lock (lockerDevices)
                        {
                            deviceVM = this.devices.FirstOrDefault(device => device.Configuration.SerialNumber == configuration.SerialNumber && device is Melvitia.Display.ViewModels.ULogger.ULoggerViewModel);
                            if (deviceVM == null)
                            {
                                var deviceSettings = this.DisplaySettings.Devices.First(device => device.Configuration.SerialNumber == configuration.SerialNumber);
                                deviceSettings.Configuration = configuration;
                                deviceVM = new ULogger.ULoggerViewModel(mainDispatcher, DisplayModel, GraphViewModel, deviceSettings);

                                (deviceVM as Melvitia.Display.ViewModels.ULogger.ULoggerViewModel).LogMessageEvent += (object sender, LogMessageEventArgs e) =>
                                {
                                    if (LogMessageEvent != null)
                                    {
                                        LogMessageEvent(sender, e);
                                    }
                                };
                            }
                        }
                    }

                    if(deviceVM != null)
                    {
                        // A view model is added only when no device of any type with this serial
                        // is already listed. Delegates are wired once, at that point.
                        if(this.devices.FirstOrDefault(device => device.Configuration.SerialNumber == configuration.SerialNumber) == null)
                        {
                            deviceVM.DeactivateMemoryAlarmDelegate = (object sender, DeviceEventArgs e) =>
                                {
                                    if (DeactivateMemoryAlarmDelegate != null)
                                    {
                                        DeactivateMemoryAlarmDelegate(sender, e);
                                    }
                                };
                            deviceVM.MuteDelegate = (object sender, DeviceEventArgs e) =>
                                {
                                    if (MuteDelegate != null)
                                    {
                                        MuteDelegate(sender, e);
                                    }
                                };
                            deviceVM.EraseMinMaxValuesDelegate = (object sender, EraseMinMaxValuesEventArgs e) =>
                                {
                                    if (EraseMinMaxValuesDelegate != null)
                                    {
                                        EraseMinMaxValuesDelegate(sender, e);
                                    }
                                };

                            lock (lockerDevices)
                            {
                                this.Devices.Add(deviceVM);
                            }
                        }
                    }
                }));

                if(deviceVM != null)
                {
                    // The frame is handed to the device on the calling thread, after the
                    // dispatcher call has returned.
                    deviceVM.NewDisplayData(configuration, currentMeasuredData, valuePCTime);
                }
            }
            else
            {
                // The serial is turned into text only when present; otherwise the log message
                // shows the word null.
                var serial = configuration.SerialNumber != (FourBytesType)null ? configuration.SerialNumber.ToString() : "null";
                if (LogMessageEvent != null)
                {
                    LogMessageEvent(this, new LogMessageEventArgs(LogTypeEnum.Event, String.Format(StrLocal.LogMessageEvent2, serial), null));
                }
            }

            // A custom display always counts as fully licensed. Otherwise the first listed device
            // decides, and with no devices the display is treated as licensed.
            if (DisplayModel.IsCustomDisplay)
            {
                this.GraphViewModel.AllInOneVM.IsFullLicence = true;
            }
            else
            {
                DeviceViewModel firstDevice = this.devices.FirstOrDefault<DeviceViewModel>();
                this.GraphViewModel.AllInOneVM.IsFullLicence = (firstDevice == null) ? true : firstDevice.VisionDeviceData.IsFullLicence;
            }
        }
        /// <summary>
        /// Time of the last graph range refresh; MinValue makes the first Refresh always update the
        /// range.
        /// </summary>
        DateTime lastRangeRefresh = DateTime.MinValue;
        /// <summary>
        /// Refreshing the display is called quite often this can be a problem with the DateRange which requires EventFreeze while
        /// in addition triggers many events. Thus the DateRange may be refreshed only in a certain interval to avoid this optimizing
        /// the system.
        /// </summary>
        internal void Refresh()
        {
            bool isDirty = false;
            if (this.lastGrapgRange != this.DisplaySettings.GraphRange)
            {
                isDirty = true;
                this.lastGrapgRange = this.DisplaySettings.GraphRange;
            }

            // One second per 720 seconds of range. For example, a GraphRange of 3600 gives a
            // refresh every 5 seconds. Any range under 720 gives 0, which refreshes on every call.
            ushort intervalSeconds = (ushort)(this.DisplaySettings.GraphRange / 720);
            if (isDirty || (DateTime.Now - lastRangeRefresh).TotalSeconds >= intervalSeconds)
            {
                int graphRange = this.DisplaySettings.GraphRange;
                // The window ends 2 percent of the range past now. For a 3600-second range it runs
                // from 3600 seconds ago to 72 seconds ahead.
                int rightSpace = (int)(graphRange * 0.02);
                DateTime now = DateTime.Now;
                this.GraphViewModel.RefreshRange(new DateRange(now.AddSeconds(graphRange * (-1)), now.AddSeconds(rightSpace)));
                this.lastRangeRefresh = DateTime.Now;
            }

            lock (this.lockerDevices)
            {
                foreach (var device in this.devices)
                {
                    device.Refresh();
                }
            }
        }

        /// <summary>
        /// Devices whose serial no longer has display settings are disposed and collected. They are
        /// removed after the loop, because removing from an ObservableCollection while enumerating
        /// it throws. The remaining devices are redrawn with their current configuration.
        /// </summary>
        void GeneralViewModel_ChangeSettingsEvent(object sender, EventArgs e)
        {
            List<DeviceViewModel> removeDeclined = new List<DeviceViewModel>();
            lock(lockerDevices)
            {
                foreach(var device in devices)
                {
                    if(this.DisplaySettings.GetDeviceDisplaySettingsModel(device.Configuration.SerialNumber.ToBCDInt()) == null)
                    {
                        removeDeclined.Add(device);
                        device.Dispose();
                    }
                    else
                    {
                        device.ReDraw();
                    }
                }

                foreach(var declinedDevice in removeDeclined)
                {
                    this.devices.Remove(declinedDevice);
                }
            }

            SetHasInput();
        }

        void SetHasInput()
        {
            // True when any configured device is a multilogger, whether or not it has sent data
            // yet.
            this.HasInput = this.DisplaySettings.Devices.Exists(d => d.Configuration is ConfigurationMultiLogger);
        }

        void SettingsViewModel_ApplySettingsEvent(object sender, EventArgs e)
        {
            this.IsSettingsVisible = false;
        }

        /// <summary>
        /// Each device switches to tiles, then the min/max view is left. The Lines and Graphs
        /// variants below follow the same pattern.
        /// </summary>
        internal void SetDashBoardTiles()
        {
            lock (lockerDevices)
            {
                foreach (var device in devices)
                {
                    device.SetDashBoardTiles();
                }
            }
            this.IsMinMaxValuesView = false;
        }

        internal void SetDashBoardLines()
        {
            lock (lockerDevices)
            {
                foreach (var device in devices)
                {
                    device.SetDashBoardLines();
                }
            }
            this.IsMinMaxValuesView = false;
        }

        internal void SetDashBoardGraphs()
        {
            lock (lockerDevices)
            {
                foreach (var device in devices)
                {
                    device.SetDashBoardGraphs();
                }
            }
            this.IsMinMaxValuesView = false;
        }
        #endregion //Private And Internal Methods

        #region Public Methods
        /// <summary>
        /// deviceSN is compared with the BCD integer form of each serial. A device that does not
        /// implement IMinMaxMarks, or a serial with no match, is ignored.
        /// </summary>
        public void NewMinMaxTimeMarks(int deviceSN, Models.MinMaxTimeMarksDeviceModel aMultiLoggerMinMaxTimeMarksModel)
        {
            lock(this.lockerDevices)
            {
                var minMaxMarks = this.devices.FirstOrDefault(d => (d is IMinMaxMarks) && d.Configuration.SerialNumber.ToBCDInt() == deviceSN) as IMinMaxMarks;
                if (minMaxMarks != null)
                {
                    minMaxMarks.NewMinMaxTimeMarks(aMultiLoggerMinMaxTimeMarksModel);
                }
            }
        }
        #endregion //Public Methods
        #region Override Methods

        /// <summary>
        /// Stores the temperature-unit and quantity settings for RSLoggers or ULoggers and
        /// reapplies them to every device of that type. Other device types throw. Settings equal to
        /// the stored ones return early, without touching any device.
        /// </summary>
        internal void SetSpecialSettings(DevType devType, TempUnitAndCompQuantitySettings tempUnitAndCompQuantitySettings)
        {
            lock (lockerDevices)
            {
                switch (devType)
                {
                    case DevType.DTMultiLogger:
                    case DevType.DTDataCenter:
                    case DevType.DTGNet:
                    case DevType.DTUndefined:
                    case DevType.DTPQM:
                        throw new NotSupportedException("Project: Display, Class: GeneralViewmodel, Method: SetSpecialSettings, Not supported device type: " + devType.ToString());
                    case DevType.DTRSLogger:
                        {
                            if (DisplayModel.RSloggerTempUnitAndCompQuantitySettings.Equals(tempUnitAndCompQuantitySettings))
                            {
                                return;
                            }

                            this.DisplayModel.RSloggerTempUnitAndCompQuantitySettings = tempUnitAndCompQuantitySettings;

                            // ToList takes a snapshot of the matching devices before each one
                            // reapplies its settings.
                            foreach (RSLoggerViewModel rsLogger in this.Devices.Where(d => d is RSLoggerViewModel).ToList())
                            {
                                rsLogger.SetSpecialSettings();
                            }
                        }
                        break;
                    case DevType.DTULogger:
                        {
                            if (DisplayModel.UloggerTempUnitAndCompQuantitySettings.Equals(tempUnitAndCompQuantitySettings))
                            {
                                return;
                            }

                            this.DisplayModel.UloggerTempUnitAndCompQuantitySettings = tempUnitAndCompQuantitySettings;

                            foreach (ULoggerViewModel uLogger in this.Devices.Where(d => d is ULoggerViewModel).ToList())
                            {
                                uLogger.SetSpecialSettings();
                            }
                        }
                        break;
                    default:
                        throw new NotImplementedException("Not implelemnted for :" + devType.ToString());
                }
            }
        }

        #endregion //Override Methods

        #region IDisposable Members
        private bool isDisposed;
        /// <summary>
        /// Device view models are disposed only on an explicit Dispose. The finalizer path skips
        /// them and only marks this instance as disposed.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if(!isDisposed)
            {
                if(disposing)
                {
                    lock(this.lockerDevices)
                    {
                        foreach (var device in this.devices)
                        {
                            device.Dispose();
                        }
                    }
                }
            }
            this.isDisposed = true;
        }

        public override void Dispose()
        {
            Dispose(true);
            // The finalizer is suppressed because the devices have already been disposed.
            GC.SuppressFinalize(this);
        }

        ~GeneralViewModel()
        {
            Dispose(false);
        }

        #endregion
    }
}

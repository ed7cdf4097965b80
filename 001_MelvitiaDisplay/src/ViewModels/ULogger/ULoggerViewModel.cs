/*
 * Keeps the on-screen state of one logger in step with its configuration and with each measurement
 * frame it reports. Load turns the configuration into channel view models, first adding or
 * removing computed humidity channels to match the selected computed quantities. NewDisplayData
 * runs per frame: it rebuilds channels when the configuration number and channel settings change,
 * pushes decoded values to every channel, updates min/max time marks and decodes the state word
 * into alarm, battery, memory and clock properties. Every walk over Channels takes lockerChannels,
 * and channels are only added or cleared on the main dispatcher.
 */
using Melvitia.CommService.Common;
using Melvitia.Configuration.Types.ULogger;
using Melvitia.Display.Models;
using Melvitia.Display.Resources;
using Melvitia.Display.ViewModels.Graphs;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Threading;
using Melvitia.GUICompoment.MVVMCommon;
using Melvitia.ServiceUtils.EventHandlers;
using Melvitia.Display.ViewModels.RSLogger;
using Melvitia.CommService.Common.OperationThreads;
using Melvitia.CommService.Common.OperationThreads.ULogger;
using Melvitia.VisionDataModel;
using Melvitia.Configuration.Types;
using Melvitia.ServiceUtils;
using Melvitia.Utils.ConvertUtils;

namespace Melvitia.Display.ViewModels.ULogger
{
    public class ULoggerViewModel : DeviceViewModel
    {
        #region Atributos Privados

        /// <summary>
        /// Dashboard Mode
        /// </summary>
        private bool isDashBoardTile;

        /// <summary>
        /// Channels
        /// </summary>
        private ObservableCollection<ULoggerChannelViewModel> channels;

        /// <summary>
        /// Temp Unit and Comp Quantities
        /// </summary>
        private TempUnitAndCompQuantitySettings tempUnitAndCompQuantitySettings;

        /// <summary>
        /// ConfNumber
        /// </summary>
        private byte nconf;

        /// <summary>
        /// Instant
        /// </summary>
        private DateTime time;

        /// <summary>
        /// RAM occupation (0–100%)
        /// </summary>
        private byte ramOccupation;

        /// <summary>
        /// Battery capacity (0–100%)
        /// </summary>
        private byte batteryCapacity;

        /// <summary>
        /// There was an error measuring at least one channel
        /// </summary>
        private bool isMeasuredErrorAlarm;

        /// <summary>
        /// The external power supply (pin 1) is absent
        /// </summary>
        private bool isExternalPowerAlarm;

        /// <summary>
        /// The device is disabled (configuration not sent yet)
        /// </summary>
        private bool isConfigurationAlarm;

        /// <summary>
        /// The memory is more than 95% full
        /// </summary>
        private bool isMemoryLimitAlarm;

        /// <summary>
        /// Alarm state reflecting pin SO10 (“Alarm output”)
        /// </summary>
        private bool isAlarmOut;

        /// <summary>
        /// Alarm condition #1 (acoustic alarm)
        /// </summary>
        private bool isAcousticAlarm;

        /// <summary>
        /// Logging is active
        /// </summary>
        private bool isLogging;

        /// <summary>
        /// RTC Low Voltage
        /// </summary>
        private bool isRTCLowVoltage;

        /// <summary>
        /// Battery Low
        /// </summary>
        private bool lowBattery;

        /// <summary>
        /// LED Signaling
        /// </summary>
        private bool isLEDSignaling;

        /// <summary>
        /// Device time
        /// </summary>
        private DeviceDateTimeTimer deviceTimer;
        #endregion

        #region Atributos Internos Privados
        /// <summary>
        /// Locker Channels
        /// </summary>
        private object lockerChannels = new object();
        #endregion

        #region Eventos
        /// <summary>
        /// Log Message Event
        /// </summary>
        internal event LogMessageEventHandler LogMessageEvent;
        #endregion

        #region Propiedades Publicas Melvitia
        /// <summary>
        /// Vision Data
        /// </summary>
        public override Melvitia.VisionDataModel.CommonData VisionDeviceData
        {
            // Points at the logger's own section of the display model's vision data.
            get { return this.DisplayModel.VisionData.ULoggerData; }
        }

        /// <summary>
        /// ULogger Configuration
        /// </summary>
        internal ConfigurationULogger ULoggerConfiguration
        {
            // The as-cast gives null when the stored configuration is of another type, which is
            // why HasRecord, IsVisbleDeactivate and IsVisbleMute test for null before using it.
            get { return DeviceSettings.Configuration as ConfigurationULogger; }
        }

        /// <summary>
        /// Current uLogger Last Measured Data
        /// </summary>
        public ULoggerCurrentMeasuredDataDecoded ULoggerCurrentMeassuredData
        {
            // Null until SetDeviceCurrentMeasuredData has stored a
            // ULoggerCurrentMeasuredDataDecoded; NewDisplayData calls ComputeValues on it, so it
            // must exist before the first frame.
            get { return DeviceCurrentMeasuredData as ULoggerCurrentMeasuredDataDecoded; }
        }

        /// <summary>
        /// Channels
        /// </summary>
        public ObservableCollection<ULoggerChannelViewModel> Channels
        {
            get { return this.channels; }

            // Only Initialization replaces the collection; the notification lets bindings follow
            // the new instance, while later additions and removals are reported by the
            // ObservableCollection itself.
            private set
            {
                this.channels = value;
                this.OnPropertyChanged("Channels");
            }
        }
        #endregion

        #region Propiedades Publicas

        /// <summary>
        /// Dashboard Mode
        /// </summary>
        public bool IsDashBoardTile
        {
            get { return isDashBoardTile; }

            // Raises the notification and pushes the mode to every channel on each assignment,
            // even when the value is unchanged, so the channels are brought back in line with the
            // device on every call.
            set
            {
                isDashBoardTile = value;
                OnPropertyChanged(nameof(IsDashBoardTile));

                // Taken because Load, Clear, Refresh and NewDisplayData change or walk the same
                // collection; foreach would throw if the collection changed during the loop.
                lock (lockerChannels)
                {
                    foreach (ULoggerChannelViewModel ch in channels)
                    {
                        ch.IsDashBoardTile = value;
                    }
                }
            }
        }

        /// <summary>
        /// Instant
        /// </summary>
        public System.DateTime Time
        {
            get { return this.time; }

            set
            {
                this.time = value;
                this.OnPropertyChanged("Time");
            }
        }

        /// <summary>
        /// RAM occupation (0–100%)
        /// </summary>
        public byte RamOccupation
        {
            get { return this.ramOccupation; }

            set
            {
                this.ramOccupation = value;
                this.OnPropertyChanged("RamOccupation");
            }
        }

        /// <summary>
        /// Logging is active
        /// </summary>
        public bool IsLogging
        {
            get { return this.isLogging; }

            set
            {
                this.isLogging = value;
                this.OnPropertyChanged("IsLogging");
            }
        }

        /// <summary>
        /// The memory is more than 95% full
        /// </summary>
        public bool IsMemoryLimitAlarm
        {
            get { return this.isMemoryLimitAlarm; }

            set
            {
                // Like the three system-alarm setters below, this one notifies only on a real
                // change, whereas the other state setters notify on every frame.
                if (this.isMemoryLimitAlarm != value)
                {
                    this.isMemoryLimitAlarm = value;
                    this.OnPropertyChanged("IsMemoryLimitAlarm");
                }
            }
        }

        /// <summary>
        /// The ULogger is disabled (configuration not sent yet)
        /// </summary>
        public bool IsConfigurationAlarm
        {
            get { return this.isConfigurationAlarm; }

            set
            {
                if (this.isConfigurationAlarm != value)
                {
                    this.isConfigurationAlarm = value;
                    this.OnPropertyChanged("IsConfigurationAlarm");
                    // IsSystemAlarm has no field of its own, so each of its three inputs must
                    // raise its notification when it changes.
                    this.OnPropertyChanged("IsSystemAlarm");
                }
            }
        }

        /// <summary>
        /// The external power supply (pin 1) is absent
        /// </summary>
        public bool IsExternalPowerAlarm
        {
            get { return this.isExternalPowerAlarm; }

            set
            {
                if (this.isExternalPowerAlarm != value)
                {
                    this.isExternalPowerAlarm = value;
                    this.OnPropertyChanged("IsExternalPowerAlarm");
                    this.OnPropertyChanged("IsSystemAlarm");
                }
            }
        }

        /// <summary>
        /// There was an error measuring at least one channel
        /// </summary>
        public bool IsMeasuredErrorAlarm
        {
            get { return this.isMeasuredErrorAlarm; }

            set
            {
                if (this.isMeasuredErrorAlarm != value)
                {
                    this.isMeasuredErrorAlarm = value;
                    this.OnPropertyChanged("IsMeasuredErrorAlarm");
                    this.OnPropertyChanged("IsSystemAlarm");
                }
            }
        }

        /// <summary>
        /// Is System Alarm?
        /// </summary>
        public bool IsSystemAlarm
        {
            // Combines only the measuring-error, external-power and configuration flags; memory
            // limit and low battery are not part of it and are merged into IsAlarm separately at
            // the end of RefreshAState.
            get { return this.isMeasuredErrorAlarm || this.isExternalPowerAlarm || this.isConfigurationAlarm; }
        }

        /// <summary>
        /// Acoustic Alarm
        /// </summary>
        public bool IsAcousticAlarm
        {
            get { return this.isAcousticAlarm; }

            set
            {
                this.isAcousticAlarm = value;
                this.OnPropertyChanged("IsAcousticAlarm");
            }
        }

        /// <summary>
        /// RTC Low Voltage
        /// </summary>
        public bool IsRTCLowVoltage
        {
            get { return this.isRTCLowVoltage; }

            set
            {
                this.isRTCLowVoltage = value;
                this.OnPropertyChanged("IsRTCLowVoltage");
            }
        }

        /// <summary>
        /// Alarm state reflecting pin SO10 
        /// </summary>
        public bool IsAlarmOut
        {
            get { return this.isAlarmOut; }

            set
            {
                this.isAlarmOut = value;
                this.OnPropertyChanged("IsAlarmOut");
            }
        }

        /// <summary>
        /// Battery Low
        /// </summary>
        public bool LowBattery
        {
            get { return this.lowBattery; }

            set
            {
                this.lowBattery = value;
                this.OnPropertyChanged("LowBattery");
            }
        }

        /// <summary>
        /// Battery Capacity (0 to 100%)
        /// </summary>
        public byte BatteryCapacity
        {
            get { return this.batteryCapacity; }

            set
            {
                this.batteryCapacity = value;
                this.OnPropertyChanged("BatteryCapacity");
            }
        }

        /// <summary>
        /// LED Signaling
        /// </summary>
        public bool IsLEDSignaling
        {
            get { return this.isLEDSignaling; }

            set
            {
                this.isLEDSignaling = value;
                this.OnPropertyChanged("IsLEDSignaling");
            }
        }

        /// <summary>
        /// Has Record
        /// </summary>
        public bool HasRecord
        {
            get
            {
                // True when no logger configuration is loaded. With one loaded, it is false only
                // for DevKind 128, the same value that Load treats as the basic variant when it
                // drops the battery capacity channel.
                return ULoggerConfiguration == null || ULoggerConfiguration.DevKind != 128;
            }
        }

        /// <summary>
        /// Is Visble Deactivate
        /// </summary>
        public override bool IsVisbleDeactivate
        {
            get
            {
                // Hidden while no logger configuration is loaded; otherwise the decision comes
                // from the configuration.
                return ULoggerConfiguration == null ? false : ConfUtils.IsUloggerVisbleDeactivate(ULoggerConfiguration);
            }
        }

        /// <summary>
        /// Is Visble Mute
        /// </summary>
        public override bool IsVisbleMute
        {
            get
            {
                return ULoggerConfiguration == null ? false : ConfUtils.IsUloggerVisbleMute(ULoggerConfiguration);
            }
        }
        #endregion

        #region Constructoes 
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="aMainDispatcher"></param>
        /// <param name="aDisplayModel">Display Model</param>
        /// <param name="aGraphViewModel"></param>
        /// <param name="deviceSettings"></param>
        public ULoggerViewModel(Dispatcher aMainDispatcher, DisplayModel aDisplayModel, GraphViewModel aGraphViewModel, DeviceDisplaySettingsModel deviceSettings)
            : base(aMainDispatcher, aDisplayModel, aGraphViewModel, deviceSettings)
        {
        }
        #endregion

        #region Métodos Publicos Melvitia
        /// <summary>
        /// Get Channels
        /// </summary>
        /// <returns></returns>
        public override List<Melvitia.Display.ViewModels.ChannelViewModel> GetChannels()
        {
            // ToList builds a new list, so later additions or clearing of Channels do not change
            // the returned list.
            return Channels.ToList<Melvitia.Display.ViewModels.ChannelViewModel>();
        }

        /// <summary>
        /// New display Data
        /// </summary>
        /// <param name="configuration">Configuration</param>
        /// <param name="currentMeasuredData">Current measurements data</param>
        public override void NewDisplayData(Melvitia.Configuration.Types.Configuration configuration, IReadCurrentMeasuredResponseData currentMeasuredData, DateTime valuePCTime)
        {
            // The configuration passed in must be a ConfigurationULogger, because its ConfNumber
            // is read on the next line.
            ConfigurationULogger configurationULogger = configuration as ConfigurationULogger;

            // nconf is written only by Load. So when a new number arrives with matching channel
            // settings, the stored configuration is replaced without a redraw, and this comparison
            // runs again on each following frame. Example: nconf 5 and incoming 6 with identical
            // channels gives no redraw.
            if (this.nconf != configurationULogger.ConfNumber)
            {
                if (!this.ULoggerConfiguration.IsSameChannelsSettings(configurationULogger))
                {
                    // Stored before ReDraw so the redraw works from the new channel list rather
                    // than the old one.
                    this.Configuration = configurationULogger;
                    this.ReDraw();

                    //Add Log
                    if (LogMessageEvent != null)
                    {
                        // The text "null" stands in when the configuration carries no serial
                        // number, so the format call always gets an argument.
                        string message = string.Format(StrLocal.LogMessageEvent1, configurationULogger.SerialNumber == null ? "null" : configurationULogger.SerialNumber.ToString());

                        LogMessageEventArgs logMessageEventArgs = new LogMessageEventArgs(Melvitia.ServiceUtils.LogTypeEnum.Debug, message, null);

                        LogMessageEvent(this, logMessageEventArgs);
                    }
                }

                // Runs in both branches, so a configuration whose channel settings are unchanged
                // still replaces the stored one.
                this.Configuration = configurationULogger;
            }

            // The frame must be the logger's own response type, because its alarm, time and state
            // fields are read below.
            ULoggerReadCurrentMeasuredDataResponseData responseData = currentMeasuredData as ULoggerReadCurrentMeasuredDataResponseData;

            // Decodes the raw frame into the shared decoded model before the channel loop. Each
            // channel was given its slot of that model in Load, so it reads the fresh values.
            ULoggerCurrentMeassuredData.ComputeValues(responseData, valuePCTime);

            lock (lockerChannels)
            {
                foreach (ULoggerChannelViewModel channelVM in Channels)
                {
                    // Computed values are worked out before NewDisplayData so that a channel shows
                    // values taken from this same frame.
                    channelVM.ComputeComputedValues(valuePCTime);
                    channelVM.NewDisplayData();
                }
            }
            // Starts from the two device alarm bytes only. RefreshAState later ORs in the system,
            // memory and battery alarms, so it must run after this assignment.
            this.IsAlarm = responseData.Alarm1 != 0 || responseData.Alarm2 != 0;

            // Basic-variant frames carry no min/max time arrays, so the marks are left as they
            // were.
            if (!responseData.IsBasicVariantOnly)
            {
                //Circular index on the mark
                for (int i = 1; i <= 8; i++)
                {
                    // Channel numbers 1 to 8 map to array positions 0 to 7; for example, channel 3
                    // reads ClrTimes[2], MaxTimes[2] and MinTimes[2].
                    int indexArray = i - 1;

                    // Each time is decoded from offset 0 of its own byte array.
                    DateTime clearTime = Melvitia.Utils.ConvertUtils.DateTimeUtils.BytesToDateTime(responseData.ClrTimes[indexArray], 0);

                    DateTime maxTime = Melvitia.Utils.ConvertUtils.DateTimeUtils.BytesToDateTime(responseData.MaxTimes[indexArray], 0);

                    DateTime minTime = Melvitia.Utils.ConvertUtils.DateTimeUtils.BytesToDateTime(responseData.MinTimes[indexArray], 0);

                    // The ClrTimes value goes in as the second argument, the MinTimes value as the
                    // third and the MaxTimes value as the fourth, in the order
                    // UpdateMinMaxMarksValueChannel takes them.
                    MinMaxTimeDeviceMarks.UpdateMinMaxMarksValueChannel(i, clearTime, minTime, maxTime);
                }
            }

            // Runs last so that its final IsAlarm step can OR the state-word alarms onto the value
            // set from Alarm1 and Alarm2 above.
            RefreshAState(responseData);
        }

        /// <summary>
        /// Refresh AState
        /// </summary>
        /// <param name="uloggerCurrentMeasuredData">ULogger Current Measured Data</param> 
        private void RefreshAState(ULoggerReadCurrentMeasuredDataResponseData uloggerCurrentMeasuredData)
        {
            // Time (6 bytes; DDMMAA HHMMSS)
            DateTime time = Melvitia.Utils.ConvertUtils.DateTimeUtils.BytesToDateTime(uloggerCurrentMeasuredData.ATime, 0);

            // The first frame creates the timer from the device time paired with the current PC
            // time. Later frames only resynchronise that pair, so the Time property keeps
            // advancing between frames instead of jumping only when a frame arrives.
            if (deviceTimer == null)
            {
                //Set new Device Timer
                this.deviceTimer = new DeviceDateTimeTimer(time, DateTime.Now);
                // Time is written only from this handler, never directly from the frame.
                this.deviceTimer.NewTimeEvent += (sender, e) => { this.Time = e.Time; };
                this.deviceTimer.Start();
            }
            else
            {
                // Passing DateTime.Now again re-anchors the device time to the moment this frame
                // was handled.
                this.deviceTimer.ActualizeLastTimeReaded(time, DateTime.Now);
            }

            // State of the ULogger (2 bytes)

            // Bit #8 Value: Low voltage of the real-time clock batteries
            this.IsRTCLowVoltage = Melvitia.Utils.ConvertUtils.Numerics.GetBit(uloggerCurrentMeasuredData.AState, 8);

            // Bit #4 Value: Alarm condition #1 (acoustic alarm)
            this.IsAcousticAlarm = Melvitia.Utils.ConvertUtils.Numerics.GetBit(uloggerCurrentMeasuredData.AState, 4);

            // Bit #5 Value: Alarm condition #2 («alarm» state reflecting pin SO10)
            this.IsAlarmOut = Melvitia.Utils.ConvertUtils.Numerics.GetBit(uloggerCurrentMeasuredData.AState, 5);

            // BattP: battery level (0–100, as a percentage)
            this.BatteryCapacity = uloggerCurrentMeasuredData.BattP;

            // Bit #9 Value: Battery Low
            LowBattery = Melvitia.Utils.ConvertUtils.Numerics.GetBit(uloggerCurrentMeasuredData.AState, 9);

            // Bit #10 Value: The external power supply (pin 1) is absent
            IsExternalPowerAlarm = Melvitia.Utils.ConvertUtils.Numerics.GetBit(uloggerCurrentMeasuredData.AState, 10);

            // Bit #11 Value: ULogger had an error measuring at least one channel
            IsMeasuredErrorAlarm = Melvitia.Utils.ConvertUtils.Numerics.GetBit(uloggerCurrentMeasuredData.AState, 11);
            // Bit #12 Value: The device is disabled (configuration not sent yet)
            IsConfigurationAlarm = Melvitia.Utils.ConvertUtils.Numerics.GetBit(uloggerCurrentMeasuredData.AState, 12);

            // MemOccP: RAM occupation (0–100%)
            this.RamOccupation = uloggerCurrentMeasuredData.MemOccP;

            // Bit #13 Value: The memory is more than 95% full
            this.IsMemoryLimitAlarm = Melvitia.Utils.ConvertUtils.Numerics.GetBit(uloggerCurrentMeasuredData.AState, 13);

            // Bit #15 Value: Enable LED signaling
            this.IsLEDSignaling = Melvitia.Utils.ConvertUtils.Numerics.GetBit(uloggerCurrentMeasuredData.AState, 15);

            // Bit #7 Value: Logging active
            IsLogging = Melvitia.Utils.ConvertUtils.Numerics.GetBit(uloggerCurrentMeasuredData.AState, 7);

            //Update Alarm value
            IsAlarm = IsAlarm || IsSystemAlarm || IsMemoryLimitAlarm || LowBattery;
        }

        /// <summary>
        /// Clear Object
        /// </summary>
        protected override void Clear()
        {
            // Each channel is disposed before it leaves the collection. The lock is taken on the
            // main dispatcher, so it covers the whole removal and is not held while waiting for it.
            mainDispatcher.Invoke(new Action(() =>
            {
                lock (lockerChannels)
                {
                    foreach (var channelVM in channels)
                    {
                        channelVM.Dispose();
                    }

                    channels.Clear();
                }
            }));
        }

        /// <summary>
        /// Initialization Strcuture and Data Objects
        /// </summary>
        protected override void Initialization()
        {
            // Eight per-channel mark slots, matching the eight-step loop in NewDisplayData and the
            // eight-bit mask of the reset command.
            this.MinMaxTimeDeviceMarks = new MinMaxTimeMarksDeviceModel(9);

            this.Channels = new ObservableCollection<ULoggerChannelViewModel>();
            // The command does nothing while no EraseMinMaxValuesDelegate is attached, because the
            // delegate is checked when the command runs.
            this.ResetMinMaxValuesCommand = new Melvitia.GUICompoment.MVVMCommon.RelayCommand((object o) =>
            {
                if (this.EraseMinMaxValuesDelegate != null)
                {
                    // The all-true eight-bit mask asks for the marks of every channel to be
                    // erased, with the serial number converted by ToBCDInt.
                    this.EraseMinMaxValuesDelegate(this, new EraseMinMaxValuesEventArgs(DeviceSettings.Configuration.SerialNumber.ToBCDInt(), new System.Collections.BitArray(8, true)));
                }
            });
        }

        /// <summary>
        /// Set Special Settings
        /// </summary>
        internal void SetSpecialSettings()
        {
            //Set Temp Unit and Comp Quantity settings
            this.tempUnitAndCompQuantitySettings = DisplayModel.UloggerTempUnitAndCompQuantitySettings;

            //ReDraw
            ReDraw();
        }

        /// <summary>
        /// Load Data From Configuration
        /// </summary>
        protected override void Load()
        {
            //Update Configuration Number
            nconf = ULoggerConfiguration.ConfNumber;

            //Has Computed Values
            if (ConfUtils.HasUloggerComputedValues(ULoggerConfiguration))
            {
                //If the parameter is null create a new one. If the parameter is null not display computed values
                if (this.tempUnitAndCompQuantitySettings == null)
                {
                    // Filled from the display model only when SetSpecialSettings has not already
                    // set it, so settings set there take precedence on later loads.
                    tempUnitAndCompQuantitySettings = DisplayModel.UloggerTempUnitAndCompQuantitySettings;
                }

                //Create or Update AbsoluteHumidity Channel
                if (tempUnitAndCompQuantitySettings.ComputedQuantities.Exists(i => i == ComputedQuantitiesEnum.AbsoluteHumidity))
                {
                    // Each computed quantity follows the same rule. If the quantity is selected
                    // and no channel of its type exists, one is added with a fixed number; if it
                    // is not selected, any existing one is removed. The existence check keeps
                    // repeated loads from adding duplicates. This block changes the
                    // configuration's own channel list and is skipped entirely when the
                    // configuration has no computed values.
                    ChannelULogger ch = ULoggerConfiguration.Channels.FirstOrDefault(ch1 => ch1.Type == ChannelTypeEnum.AbsoluteHumidity);

                    if (ch == null)
                    {
                        // Absolute humidity always gets number 9. That number must appear in
                        // DeviceSettings.Channels for the channel view model to be created below,
                        // and it is also the key for its decoded data and min/max marks.
                        ch = new ChannelULogger(ULoggerConfiguration) { Number = 0x9, PhysicalUnit = "g/m3", Type = ChannelTypeEnum.AbsoluteHumidity, Description = Melvitia.Configuration.Types.Resources.StrLocal.AbsoluteHumidityStr };
                        ULoggerConfiguration.Channels.Add(ch);
                    }
                }
                else // delete AbsoluteHumidity if exists
                {
                    ChannelULogger ch = ULoggerConfiguration.Channels.FirstOrDefault(ch1 => ch1.Type == ChannelTypeEnum.AbsoluteHumidity);

                    if (ch != null)
                    {
                        ULoggerConfiguration.Channels.Remove(ch);
                    }
                }

                //Create or Update SpecificHumidity Channel
                if (tempUnitAndCompQuantitySettings.ComputedQuantities.Exists(i => i == ComputedQuantitiesEnum.SpecificHumidity))
                {
                    // Specific humidity is added with number 10 (0xA) and unit g/Kg, following the
                    // same add-or-remove rule.
                    ChannelULogger ch = ULoggerConfiguration.Channels.FirstOrDefault(ch1 => ch1.Type == ChannelTypeEnum.SpecificHumidity);

                    if (ch == null)
                    {
                        ch = new ChannelULogger(ULoggerConfiguration) { Number = 0xA, PhysicalUnit = "g/Kg", Type = ChannelTypeEnum.SpecificHumidity, Description = Melvitia.Configuration.Types.Resources.StrLocal.SpecificHumidityStr };
                        ULoggerConfiguration.Channels.Add(ch);
                    }
                }
                else // delete SpecificHumidity if exists
                {
                    ChannelULogger ch = ULoggerConfiguration.Channels.FirstOrDefault(ch1 => ch1.Type == ChannelTypeEnum.SpecificHumidity);

                    if (ch != null)
                    {
                        ULoggerConfiguration.Channels.Remove(ch);
                    }
                }

                //Create or Update Mixing ratio Channel
                if (tempUnitAndCompQuantitySettings.ComputedQuantities.Exists(i => i == ComputedQuantitiesEnum.MixingRatio))
                {
                    // Mixing ratio is added with number 11 (0xB), following the same add-or-remove
                    // rule.
                    ChannelULogger ch = ULoggerConfiguration.Channels.FirstOrDefault(ch1 => ch1.Type == ChannelTypeEnum.MixingRatio);

                    if (ch == null)
                    {
                        ch = new ChannelULogger(ULoggerConfiguration) { Number = 0xB, PhysicalUnit = "g/Kg", Type = ChannelTypeEnum.MixingRatio, Description = Melvitia.Configuration.Types.Resources.StrLocal.MixRatioStr };
                        ULoggerConfiguration.Channels.Add(ch);
                    }
                }
                else // delete Mixing ratio if exists
                {
                    ChannelULogger ch = ULoggerConfiguration.Channels.FirstOrDefault(ch1 => ch1.Type == ChannelTypeEnum.MixingRatio);

                    if (ch != null)
                    {
                        ULoggerConfiguration.Channels.Remove(ch);
                    }
                }

                //Create or Update Specific Enthalpy Channel
                if (tempUnitAndCompQuantitySettings.ComputedQuantities.Exists(i => i == ComputedQuantitiesEnum.SpecificEnthalpy))
                {
                    // Specific enthalpy is added with number 12 (0xC) and unit kJ/kg.
                    ChannelULogger ch = ULoggerConfiguration.Channels.FirstOrDefault(ch1 => ch1.Type == ChannelTypeEnum.SpecificEnthalpy);

                    if (ch == null)
                    {
                        ch = new ChannelULogger(ULoggerConfiguration) { Number = 0xC, PhysicalUnit = "kJ/kg", Type = ChannelTypeEnum.SpecificEnthalpy, Description = Melvitia.Configuration.Types.Resources.StrLocal.SpecificEnthalpyStr };
                        ULoggerConfiguration.Channels.Add(ch);
                    }
                }
                else  // delete Specific Enthalpy if exists
                {
                    ChannelULogger ch = ULoggerConfiguration.Channels.FirstOrDefault(ch1 => ch1.Type == ChannelTypeEnum.SpecificEnthalpy);

                    if (ch != null)
                    {
                        ULoggerConfiguration.Channels.Remove(ch);
                    }
                }

                //Create or Update Humidex Channel
                if (tempUnitAndCompQuantitySettings.ComputedQuantities.Exists(i => i == ComputedQuantitiesEnum.Humidex))
                {
                    // Humidex is added with number 13 (0xD) and unit °C.
                    ChannelULogger ch = ULoggerConfiguration.Channels.FirstOrDefault(ch1 => ch1.Type == ChannelTypeEnum.Humidex);

                    if (ch == null)
                    {
                        ch = new ChannelULogger(ULoggerConfiguration) { Number = 0xD, PhysicalUnit = "°C", Type = ChannelTypeEnum.Humidex, Description = Melvitia.Configuration.Types.Resources.StrLocal.HumidexStr };
                        ULoggerConfiguration.Channels.Add(ch);
                    }
                }
                else  // delete Humidex if exists
                {
                    ChannelULogger ch = ULoggerConfiguration.Channels.FirstOrDefault(ch1 => ch1.Type == ChannelTypeEnum.Humidex);

                    if (ch != null)
                    {
                        ULoggerConfiguration.Channels.Remove(ch);
                    }
                }
            }

            // The lock is taken on the main dispatcher, so no other locked loop sees a half-built
            // channel list and no thread holds the lock while it waits for the dispatcher.
            mainDispatcher.Invoke(new Action(() =>
            {
                lock (lockerChannels)
                {
                    //Load Channels
                    foreach (ChannelULogger ch in ULoggerConfiguration.Channels)
                    {
                        // For DevKind 128 the battery capacity channel gets no view model, even
                        // when it is measuring and listed in the display settings.
                        if (ULoggerConfiguration.DevKind == 128 && ch.Type == ChannelTypeEnum.BatteryCapacity)
                        {
                            continue;// To discard the Battery Capacity channel of the Basic Variant.
                        }
                        else if (DeviceSettings.Channels.Contains(ch.Number) && ch.Measuring)
                        {
                            // Only channels that are both measuring and listed in
                            // DeviceSettings.Channels are shown. Each one receives, by its number,
                            // its slot in the decoded data and its min/max marks, so
                            // MinMaxTimeDeviceMarks and DeviceCurrentMeasuredData must already
                            // exist when Load runs.
                            ULoggerChannelViewModel channel = new ULoggerChannelViewModel(mainDispatcher, DisplayModel, GraphViewModel, DeviceSettings, ch, DeviceCurrentMeasuredData.GetChannelByNumber(ch.Number), MinMaxTimeDeviceMarks.GetMinMaxTimeMarksChannel(ch.Number));
                            // A channel's erase request goes to the same delegate as the
                            // device-wide reset command. The delegate is checked when the request
                            // is raised, so it may be attached after the channel is created.
                            channel.EraseMinMaxValuesEvent += (sender, e) =>
                            {
                                if (EraseMinMaxValuesDelegate != null)
                                {
                                    EraseMinMaxValuesDelegate(sender, e);
                                }
                            };
                            this.Channels.Add(channel);
                            // Lets a channel ask for another channel's decoded data by number; the
                            // request is answered by the handler below.
                            channel.NeedDataFromChannelByNumberEvent += uLoggerChannelViewModel_NeedDataFromChannelByNumberEvent;
                        }
                    }
                }
            }));
        }

        /// <summary>
        /// NeedDataFromChannelByNumberEvent from ULoggerChannel event received.
        /// </summary>
        /// <param name="sender">ULoggerChannel</param>
        /// <param name="e">NeedDataFromChannelByNumberEventArg</param>
        void uLoggerChannelViewModel_NeedDataFromChannelByNumberEvent(object sender, NeedDataFromChannelByNumberEventArg e)
        {
            // The answer is written straight into the sender's NeededDataFromChannelByNumber, so
            // the data is in place once the event returns to the raising channel. Senders of any
            // other type get no answer.
            if (sender is ULoggerChannelViewModel)
            {
                (sender as ULoggerChannelViewModel).NeededDataFromChannelByNumber = DeviceCurrentMeasuredData.GetChannelByNumber(e.Number); 
            }
        }

        /// <summary>
        /// Set Device Current Measured Data
        /// </summary>
        protected override void SetDeviceCurrentMeasuredData()
        {
            // Starts as an empty decoded model, which NewDisplayData fills through ComputeValues
            // on each frame.
            DeviceCurrentMeasuredData = new ULoggerCurrentMeasuredDataDecoded();
        }

        /// <summary>
        /// Refresh ViewModel
        /// </summary>
        internal override void Refresh()
        {
            // Redisplays the values each channel already holds without reading new data from the
            // device.
            lock (lockerChannels)
            {
                foreach (ULoggerChannelViewModel channelVM in Channels)
                {
                    channelVM.ShowValues();
                }
            }
        }

        /// <summary>
        /// Set DashBoard Tiles
        /// </summary>
        internal override void SetDashBoardTiles()
        {
            // Tile mode only sets the flag, which the IsDashBoardTile setter passes to every
            // channel. The line and graph modes below also clear that flag and set the channels'
            // graph item visibility to false or true.
            IsDashBoardTile = true;
        }

        /// <summary>
        /// Set DashBoard Lines
        /// </summary>
        internal override void SetDashBoardLines()
        {
            IsDashBoardTile = false;

            lock (lockerChannels)
            {
                foreach (ULoggerChannelViewModel channelVM in Channels)
                {
                    channelVM.SetGraphItemVisibility(false);
                }
            }
        }

        /// <summary>
        /// Set DashBoard Graphs
        /// </summary>
        internal override void SetDashBoardGraphs()
        {
            IsDashBoardTile = false;

            lock (lockerChannels)
            {
                foreach (ULoggerChannelViewModel channelVM in Channels)
                {
                    channelVM.SetGraphItemVisibility(true);
                }
            }
        }
        #endregion

        #region Dispose Pattern IDispose
        /// <summary>
        /// isDisposed
        /// </summary>
        private bool isDisposed = false;

        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing">disposing</param>
        protected virtual void Dispose(bool disposing)
        {
            // A second call does nothing. When disposing is false, as it is from the finalizer,
            // only the flag is set and neither the channels nor the timer are touched.
            if (!isDisposed)
            {
                if (disposing)
                {
                    Clear();//Clear Channels
                    //Clear Device time timer
                    if (this.deviceTimer != null)
                    {
                        this.deviceTimer.Dispose();
                    }
                }
            }
            // Set outside the check, so the object counts as disposed after any call, including
            // one from the finalizer.
            isDisposed = true;
        }

        /// <summary>
        /// Dispose
        /// </summary>
        public override void Dispose()
        {
            // Dispose of unmanaged resources.
            Dispose(true);
            // Suppress finalization.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// ~ULoggerViewModel
        /// </summary>
        ~ULoggerViewModel()
        {
            // Finalizer calls Dispose(false)
            Dispose(false);
        }
        #endregion
    }
}

/*
 * Keeps an RS logger device view model and its channel view models in step with the device
 * configuration and incoming measurements. Initialization makes an empty channel collection; Load
 * first syncs computed-quantity channels (dew point, humidities, mix ratio, enthalpy) into the
 * configuration according to the display model's settings, then on the main dispatcher builds one
 * channel view model per configured channel listed in the display settings. NewDisplayData later
 * passes each response through every channel and derives the device alarm, while Clear, which
 * Dispose also uses, disposes the channels and empties the collection. Most code that enumerates
 * or changes the channels holds lockerChannels, so updates and rebuilds do not interleave.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Threading;
using Melvitia.CommService.Common;
using Melvitia.CommService.Common.OperationThreads.RSLogger;
using Melvitia.Configuration.Types.RSLogger;
using Melvitia.Display.Models;
using Melvitia.Display.ViewModels.Graphs;
using Melvitia.GUICompoment.MVVMCommon;
using  Melvitia.VisionDataModel;

namespace Melvitia.Display.ViewModels.RSLogger
{
    public class RSLoggerViewModel:DeviceViewModel
    {
        bool isDashBoardTile;
        ObservableCollection<RSLoggerChannelViewModel> channels;
        /// <summary>
        /// Held while the channel collection is enumerated or modified.
        /// </summary>
        object lockerChannels = new object();
        /// <summary>
        /// Stays null until SetSpecialSettings caches it or Load fetches it on first need.
        /// </summary>
        Configuration.Types.TempUnitAndCompQuantitySettings tempUnitAndCompQuantitySettings;

        public override CommonData VisionDeviceData
        {
            get { return DisplayModel.VisionData.RSLoggerData; }
        }

        public ConfigurationRSLogger RSLoggerConfiguration
        {
            get { return Configuration as ConfigurationRSLogger; }
        }

        #region public properties

        public ObservableCollection<RSLoggerChannelViewModel> Channels
        {
            get { return channels; }
            // Set only by Initialization; later changes go through Add and Clear on the same
            // collection, which raise collection notifications instead of this one.
            private set
            {
                channels = value;
                OnPropertyChanged("Channels");
            }
        }
        
        public bool IsDashBoardTile
        {
            get { return isDashBoardTile; }
            set
            {
                // Notifies first, then pushes the same value to every current channel under the
                // lock so device and channels agree.
                isDashBoardTile = value;
                OnPropertyChanged("IsDashBoardTile");

                lock (lockerChannels)
                {
                    foreach (RSLoggerChannelViewModel rsLoggerChannelViewModel in channels)
                    {
                        rsLoggerChannelViewModel.IsDashBoardTile = value;
                    }
                }
            }
        }

        public override bool IsVisbleDeactivate
        {
            // Always false for this device type.
            get { return false;}
        }

        #endregion public properties

        #region constructor
        /// <summary>
        /// Init RSLoggerViewModel
        /// </summary>
        /// <param name="aMainDispatcher"></param>
        /// <param name="aDisplayModel"></param>
        /// <param name="aGraphViewModel"></param>
        /// <param name="deviceSettings"></param>
        public RSLoggerViewModel(Dispatcher aMainDispatcher, DisplayModel aDisplayModel,
            GraphViewModel aGraphViewModel, DeviceDisplaySettingsModel deviceSettings) :
            base(aMainDispatcher, aDisplayModel, aGraphViewModel, deviceSettings)
        {
            // Raises the erase request with only the device serial number and no channel mask;
            // with no subscriber the command does nothing.
            ResetMinMaxValuesCommand = new RelayCommand((o) =>
            {
                if (EraseMinMaxValuesDelegate != null)
                {
                    EraseMinMaxValuesDelegate(this, new EraseMinMaxValuesEventArgs(RSLoggerConfiguration.SerialNumber.ToBCDInt()));
                }
            });
        }
        #endregion constructor


        #region methods

        /// <summary>
        /// Set special settings RSLogger
        /// </summary>
        internal void SetSpecialSettings()
        {
            // Refreshes the cached settings before redrawing, so a later Load sees the new
            // computed-quantity choices.
            tempUnitAndCompQuantitySettings = DisplayModel.RSloggerTempUnitAndCompQuantitySettings;
            ReDraw();
        }

        /// <summary>
        /// Return device channels
        /// </summary>
        /// <returns></returns>
        public override List<ChannelViewModel> GetChannels()
        {
            // Returns a copy typed as the base channel list; later changes to Channels do not show
            // in it, and the copy is taken without the lock.
            return Channels.ToList<ChannelViewModel>();
        }

        /// <summary>
        /// Instanting a corresponding current measured data for device
        /// </summary>
        protected override void SetDeviceCurrentMeasuredData()
        {
            // Supplies the RS logger decoder; Load and the data handler read per-channel data from
            // it by channel number.
            DeviceCurrentMeasuredData = new RSLoggerCurrentMeasuredDataDecoded();
        }

        /// <summary>
        /// Basic initialization of device
        /// </summary>
        protected override void Initialization()
        {
            Channels = new ObservableCollection<RSLoggerChannelViewModel>();
        }
        /// <summary>
        /// Create binding between device and its chanels
        /// </summary>
        protected override void Load()
        {
            //browse through device channels for binary input type
            if (RSLoggerConfiguration.Channels.FirstOrDefault(ch => ch.InputType == InputTypeEnum.BinaryProbe) != null)
            {
                // This sync runs only when some configured channel has a binary probe input type;
                // the settings are fetched here if SetSpecialSettings has not cached them yet.
                if(tempUnitAndCompQuantitySettings == null)
                {
                    tempUnitAndCompQuantitySettings = DisplayModel.RSloggerTempUnitAndCompQuantitySettings;
                }

                // Each computed quantity follows the same rule: if enabled, ensure one channel of
                // its input type exists, adding it with a fixed number and unit; if disabled,
                // remove it. Lookup by input type means repeated Loads add no duplicates, and the
                // device configuration object itself is changed.
                if (tempUnitAndCompQuantitySettings.ComputedQuantities.Exists(i => i == Melvitia.Configuration.Types.ComputedQuantitiesEnum.DewPoint))
                {
                    ChannelRSLogger channelDewPoint = RSLoggerConfiguration.Channels.
                        FirstOrDefault(ch => ch.InputType == InputTypeEnum.DewPointComputedQuantity);
                    if (channelDewPoint == null)
                    {
                        // Dew point always gets number 6; it gets a view model below only if
                        // DeviceSettings.Channels lists 6.
                        channelDewPoint = new ChannelRSLogger(RSLoggerConfiguration)
                           {
                               Number = 6,
                               PhysicalUnit = "°C",
                               InputType = InputTypeEnum.DewPointComputedQuantity,
                               Description = Melvitia.Configuration.Types.Resources.StrLocal.DewPointStr
                           };
                        RSLoggerConfiguration.Channels.Add(channelDewPoint);
                    }
                }
                else
                {
                    ChannelRSLogger channelDewPoint = RSLoggerConfiguration.Channels.
                        FirstOrDefault(ch => ch.InputType == InputTypeEnum.DewPointComputedQuantity);
                    if (channelDewPoint != null)
                    {
                        // Only the first channel of this input type is removed.
                        RSLoggerConfiguration.Channels.Remove(channelDewPoint);
                    }
                }

                if (tempUnitAndCompQuantitySettings.ComputedQuantities.Exists(i => i == Melvitia.Configuration.Types.ComputedQuantitiesEnum.AbsoluteHumidity))
                {
                    ChannelRSLogger channelAbsoluteHumidity = RSLoggerConfiguration.Channels.
                        FirstOrDefault(ch => ch.InputType == InputTypeEnum.AbsoluteHumidityComputedQuantity);
                    if (channelAbsoluteHumidity == null)
                    {
                        // Fixed number 7; the same listing rule applies.
                        channelAbsoluteHumidity = new ChannelRSLogger(RSLoggerConfiguration)
                           {
                               Number = 7,
                               PhysicalUnit = "g/m3",
                               InputType = InputTypeEnum.AbsoluteHumidityComputedQuantity,
                               Description = Melvitia.Configuration.Types.Resources.StrLocal.AbsoluteHumidityStr
                           };
                        RSLoggerConfiguration.Channels.Add(channelAbsoluteHumidity);
                    }
                }
                else
                {
                    ChannelRSLogger channelAbsoluteHumidity = RSLoggerConfiguration.Channels.
                        FirstOrDefault(ch => ch.InputType == InputTypeEnum.AbsoluteHumidityComputedQuantity);
                    if (channelAbsoluteHumidity != null)
                    {
                        RSLoggerConfiguration.Channels.Remove(channelAbsoluteHumidity);
                    }
                }

                if (tempUnitAndCompQuantitySettings.ComputedQuantities.Exists(i => i == Melvitia.Configuration.Types.ComputedQuantitiesEnum.SpecificHumidity))
                {
                    ChannelRSLogger channelSpecificHumidity = RSLoggerConfiguration.Channels.
                        FirstOrDefault(ch => ch.InputType == InputTypeEnum.SpecificHumidityComputedQuantity);
                    if (channelSpecificHumidity == null)
                    {
                        // Fixed number 8.
                        channelSpecificHumidity = new ChannelRSLogger(RSLoggerConfiguration)
                           {
                               Number = 8,
                               PhysicalUnit = "g/Kg",
                               InputType = InputTypeEnum.SpecificHumidityComputedQuantity,
                               Description = Melvitia.Configuration.Types.Resources.StrLocal.SpecificHumidityStr
                           };
                        RSLoggerConfiguration.Channels.Add(channelSpecificHumidity);
                    }
                }
                else
                {
                    ChannelRSLogger channelSpecificHumidity = RSLoggerConfiguration.Channels.
                        FirstOrDefault(ch => ch.InputType == InputTypeEnum.SpecificHumidityComputedQuantity);
                    if (channelSpecificHumidity != null)
                    {
                        RSLoggerConfiguration.Channels.Remove(channelSpecificHumidity);
                    }
                }

                if (tempUnitAndCompQuantitySettings.ComputedQuantities.Exists(i => i == Melvitia.Configuration.Types.ComputedQuantitiesEnum.MixRatio))
                {
                    ChannelRSLogger channelMixRatio = RSLoggerConfiguration.Channels.
                        FirstOrDefault(ch => ch.InputType == InputTypeEnum.MixRatioComputedQuantity);
                    if (channelMixRatio == null)
                    {
                        // Fixed number 9.
                        channelMixRatio = new ChannelRSLogger(RSLoggerConfiguration)
                           {
                               Number = 9,
                               PhysicalUnit = "g/Kg",
                               InputType = InputTypeEnum.MixRatioComputedQuantity,
                               Description = Melvitia.Configuration.Types.Resources.StrLocal.MixRatioStr
                           };
                        RSLoggerConfiguration.Channels.Add(channelMixRatio);
                    }
                }
                else
                {
                    ChannelRSLogger channelMixRatio = RSLoggerConfiguration.Channels.
                        FirstOrDefault(ch => ch.InputType == InputTypeEnum.MixRatioComputedQuantity);
                    if (channelMixRatio != null)
                    {
                        RSLoggerConfiguration.Channels.Remove(channelMixRatio);
                    }
                }

                if (tempUnitAndCompQuantitySettings.ComputedQuantities.Exists(i => i == Melvitia.Configuration.Types.ComputedQuantitiesEnum.SpecificEnthalpy))
                {
                    ChannelRSLogger channelSpecificEnthalpy = RSLoggerConfiguration.Channels.
                        FirstOrDefault(ch => ch.InputType == InputTypeEnum.SpecificEnthalpyComputedQuantity);
                    if (channelSpecificEnthalpy == null)
                    {
                        // Fixed number 10.
                        channelSpecificEnthalpy = new ChannelRSLogger(RSLoggerConfiguration)
                           {
                               Number = 10,
                               PhysicalUnit = "kJ/kg",
                               InputType = InputTypeEnum.SpecificEnthalpyComputedQuantity,
                               Description = Melvitia.Configuration.Types.Resources.StrLocal.SpecificEnthalpyStr
                           };
                        RSLoggerConfiguration.Channels.Add(channelSpecificEnthalpy);
                    }
                }
                else
                {
                    ChannelRSLogger channelSpecificEnthalpy = RSLoggerConfiguration.Channels.
                        FirstOrDefault(ch => ch.InputType == InputTypeEnum.SpecificEnthalpyComputedQuantity);
                    if (channelSpecificEnthalpy != null)
                    {
                        RSLoggerConfiguration.Channels.Remove(channelSpecificEnthalpy);
                    }
                }
            }

            //browse through device channels and create its viewmodels; the lock is taken on the main
            //dispatcher, so no thread holds it while it waits for the dispatcher
            mainDispatcher.Invoke(new Action(() =>
            {
                lock (lockerChannels)
                {
                    foreach (ChannelRSLogger item in RSLoggerConfiguration.Channels)
                    {
                        // For example, a channel numbered 3 with a real input type is shown only
                        // if 3 is among the display settings' channels; channels with input type
                        // None are always skipped.
                        if (DeviceSettings.Channels.Contains(item.Number) && item.InputType != InputTypeEnum.None)
                        {
                            // Each view model receives the decoded data object for its own number
                            // and no min/max time marks.
                            var rsLoggerChannelViewModel = new RSLoggerChannelViewModel(mainDispatcher, DisplayModel,
                                GraphViewModel, DeviceSettings, item, DeviceCurrentMeasuredData.GetChannelByNumber(item.Number), null);
                                                           
                            Channels.Add(rsLoggerChannelViewModel);

                            // Lets the channel ask for another channel's decoded data by number;
                            // the handler below answers from this device's data.
                            rsLoggerChannelViewModel.NeedDataFromChannelByNumberEvent += rsLoggerChannelViewModel_NeedDataFromChannelByNumberEvent;
                        }
                    }
                }
            }));
        }

        /// <summary>
        /// Clear device data
        /// </summary>
        protected override void Clear()
        {
            // Runs on the main dispatcher like Load, so creation and disposal of channel view
            // models happen on the same thread.
            mainDispatcher.Invoke(new Action(() =>
            {
                lock (lockerChannels)
                {
                    foreach (RSLoggerChannelViewModel ch in channels)
                    {
                        // Each channel is disposed before the collection is emptied.
                        ch.Dispose();
                    }
                    channels.Clear();
                }
            }));
        }

        /// <summary>
        /// Event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void rsLoggerChannelViewModel_NeedDataFromChannelByNumberEvent(object sender, NeedDataFromChannelByNumberEventArg e)
        {
            // Senders of any other type are ignored; the answer is written back to the requesting
            // channel's property rather than returned.
            if (sender is RSLoggerChannelViewModel)
            {
               (sender as RSLoggerChannelViewModel).NeededDataFromChannelByNumber = 
                   DeviceCurrentMeasuredData.GetChannelByNumber(e.Number);
            }
        }

        /// <summary>
        /// Update current device data
        /// </summary>
        /// <param name="configuration"></param>
        /// <param name="currentMeasuredData"></param>
        /// <param name="valuePCTime"></param>
        public override void NewDisplayData(Configuration.Types.Configuration configuration,
                                            IReadCurrentMeasuredResponseData currentMeasuredData,
                                            DateTime valuePCTime)
        {
            //get configuration
            ConfigurationRSLogger config;

            config = configuration as ConfigurationRSLogger;
            // The configuration is replaced only when the incoming one differs from the current
            // one.
            if (config != RSLoggerConfiguration)
            {
                Configuration = config;
            }
            //get current measured data
            RSLoggerReadCurrentMeasuredDataResponseData currData =
                currentMeasuredData as RSLoggerReadCurrentMeasuredDataResponseData;

            
            lock (lockerChannels)
            {
                foreach (RSLoggerChannelViewModel ch in Channels)
                {
                    // Each channel first computes its value from the response and PC timestamp,
                    // then refreshes its display from that value.
                    ch.ComputeChannelValue(currData, valuePCTime);
                    ch.NewDisplayData();
                }
            }
            // Reads alarms from the decoded device data rather than the view models, so a channel
            // without a view model can still raise the device alarm.
            IsAlarm = DeviceCurrentMeasuredData.Channels.Exists(ch => ch.IsAlarm);
        }

        /// <summary>
        /// Set tile view
        /// </summary>
        internal override void SetDashBoardTiles()
        {
            // Tile view sets the flag on the device and, through the setter, on every channel.
            IsDashBoardTile = true;
        }

        /// <summary>
        /// Set graph visibility
        /// </summary>
        internal override void SetDashBoardLines()
        {
            // Lines and graph views both turn tiles off and differ only in the graph visibility
            // pushed to each channel.
            IsDashBoardTile = false;

            lock (lockerChannels)
            {
                foreach (RSLoggerChannelViewModel ch in channels)
                {
                    ch.SetGraphItemVisibility(false);
                }
            }
        }

        /// <summary>
        /// Set graph visibility
        /// </summary>
        internal override void SetDashBoardGraphs()
        {
            IsDashBoardTile = false;

            lock (lockerChannels)
            {
                foreach (RSLoggerChannelViewModel ch in channels)
                {
                    ch.SetGraphItemVisibility(true);
                }
            }
        }

        /// <summary>
        /// Refresh data without acquisition
        /// </summary>
        internal override void Refresh()
        {
            // Redraws each channel from values it already holds; no new data is read.
            lock (lockerChannels)
            {
                foreach (RSLoggerChannelViewModel ch in channels)
                {
                    ch.ShowValues();
                }
            }
        }
        #endregion methods

        #region IDisposable Members

        /// <summary>
        /// Set after the first call, so later Dispose calls do nothing.
        /// </summary>
        bool isDisposed;
        protected virtual void Dispose(bool disposing)
        {
            // Channels are cleared only on an explicit Dispose; the finalizer path skips Clear, so
            // it never touches the dispatcher or other managed objects.
            if (!this.isDisposed)
            {
                if (disposing)
                {
                    Clear();
                }
            }
            this.isDisposed = true;
        }

        public override void Dispose()
        {
            Dispose(true);
            // Dispose has already released the channels, so the finalizer need not run.
            GC.SuppressFinalize(this);
        }

        ~RSLoggerViewModel()
        {
            // Passes false so only the disposed flag is set.
            Dispose(false);
        }

        #endregion
    }
}

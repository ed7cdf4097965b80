/*
 * Defines the settings objects behind the device displays. A display settings object owns a locked
 * list of per-device settings: the common variant is built with exactly one device on channels 1
 * to 16, while the custom variant starts empty and callers add or remove devices. Per-device
 * settings point at a refresh object whose tolerance value widens the refresh period, and they
 * keep duplicate-free lists of dashboard inputs and graph-visible channels. The min/max classes
 * keep per-channel clear, min and max times with an actual flag, and RangesModel supplies the
 * localized choices for refresh intervals and graph ranges.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melvitia.GUICompoment.MVVMCommon;
using Melvitia.Types;
using Melvitia.Configuration.Types;

namespace Melvitia.Display.Models
{
    public abstract class DisplaySettingsModel : ModelBase
    {
        /// <summary>
        /// Serialises adds, removes and the serial-number lookup on the devices list across
        /// threads.
        /// </summary>
        protected object devicesLocker;

        protected List<DeviceDisplaySettingsModel> devices;
        public List<DeviceDisplaySettingsModel> Devices
        {
            get { return devices; }
            set
            {
                devices = value;
            }
        }

        int graphRange;
        /// <summary>
        /// The setter raises GraphRange on every assignment, even when the value is unchanged.
        /// </summary>
        public int GraphRange
        {
            get { return graphRange; }
            set
            {
                graphRange = value;
                OnPropertyChanged("GraphRange");
            }
        }

        byte graphRangeOfsetPercent;

        public DisplayController.DisplayViewEnum DisplayViewState
        {
            get; set;
        }

        /// <summary>
        /// True when the runtime object is a CustomDisplaySettingsModel or derives from it, false
        /// for the common variant.
        /// </summary>
        public bool IsCustom
        {
            get
            {
                if (this as CustomDisplaySettingsModel != null)
                    return true;
                else
                    return false;
            }
        }

        /// <summary>
        /// GraphRange is set through the property, so a notification fires during construction. The
        /// lock and the empty list are then created before any derived constructor adds to them.
        /// </summary>
        public DisplaySettingsModel(int aGraphRange)
        {
            GraphRange = aGraphRange;

            devicesLocker = new object();
            devices = new List<DeviceDisplaySettingsModel>();
        }

        /// <summary>
        /// Converts each device's configuration serial number with ToBCDInt and compares it with
        /// bcdSN. Returns the first match, or null when the list is empty or nothing matches.
        /// </summary>
        public DeviceDisplaySettingsModel GetDeviceDisplaySettingsModel(int bcdSN)
        {
            DeviceDisplaySettingsModel res = null;

            lock (devicesLocker)
            {
                res = devices.FirstOrDefault(dev => dev.Configuration.SerialNumber.ToBCDInt() == bcdSN);
            }

            return res;
        }
    }

    public class CommonDisplaySettingsModel : DisplaySettingsModel
    {
        public CommonDisplaySettingsModel(SharedDeviceDisplaySettingsModel aSharedSettings, DevType aDeviceType, int aGraphRange, Configuration.Types.Configuration configuration) :
            base(aGraphRange)
        {
            // The loop stops when i reaches 17, so the single device entry of a common display
            // gets channels 1 through 16, that is 16 entries.
            List<byte> channels = new List<byte>();
            for (byte i = 1; i < 17; i++)
            {
                channels.Add(i);
            }

            lock (devicesLocker)
            {
                devices.Add(new DeviceDisplaySettingsModel(aSharedSettings, aDeviceType, configuration, channels));
            }
        }

        /// <summary>
        /// Returns the first device, which this constructor makes the only one, or null if the list
        /// is empty.
        /// </summary>
        public DeviceDisplaySettingsModel DeviceDisplaySettingsModel
        {
            get
            {
                return devices.FirstOrDefault();
            }
        }
    }

    public class CustomDisplaySettingsModel : DisplaySettingsModel
    {
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// Raised only when a caller invokes InvokeChangeSettingsEvent; adding or removing devices
        /// does not raise it.
        /// </summary>
        public event EventHandler ChangeSettingsEvent;

        public CustomDisplaySettingsModel(int aGraphRange) :
            base(aGraphRange)
        {
        }

        /// <summary>
        /// Adds without checking for duplicates. Adding the same device twice gives two entries,
        /// and GetDeviceDisplaySettingsModel returns the first.
        /// </summary>
        public void AddDeviceCustomDisplaySettingsModel(DeviceDisplaySettingsModel device)
        {
            lock (devicesLocker)
            {
                devices.Add(device);
            }
        }

        /// <summary>
        /// List.Remove drops only the first matching entry and does nothing if the device is
        /// absent.
        /// </summary>
        public void RemoveDeviceCustomDisplaySettingsModel(DeviceDisplaySettingsModel device)
        {
            lock (devicesLocker)
            {
                devices.Remove(device);
            }
        }

        /// <summary>
        /// Sends this object as sender with empty arguments; with no subscribers the call does
        /// nothing.
        /// </summary>
        public void InvokeChangeSettingsEvent()
        {
            if (ChangeSettingsEvent != null)
            {
                ChangeSettingsEvent(this, new EventArgs());
            }
        }
    }

    /// <summary>
    /// Per-device display choices: the channels shown, which of them are drawn on the graph and
    /// which inputs appear on the dashboard, plus a refresh settings object that can be handed to
    /// several devices.
    /// </summary>
    public class DeviceDisplaySettingsModel : ModelBase
    {
        Melvitia.Configuration.Types.Configuration configuration;
        public Configuration.Types.Configuration Configuration
        {
            get { return configuration; }
            set
            {
                configuration = value;
            }
        }

        public DevType DeviceType
        {
            get;
            set;
        }
        public SharedDeviceDisplaySettingsModel SharedSettings
        {
            get;
            set;
        }
        public List<byte> Channels
        {
            get;
            set;
        }

        public List<byte> ChannelsIsVisibleGraph
        {
            get;
            set;
        }

        /// <summary>
        /// Set from outside; ChangeIsEnabledMinMax forwards the new state to it and does nothing
        /// while it is null.
        /// </summary>
        public Action<bool> ChangeIsEnabledMinMaxAction;

        public List<byte> InputsAsDashBoard
        {
            get;
            set;
        }
        public bool NeedMinMaxTimeMarks { get; set; }

        /// <summary>
        /// The channels list is stored as given, not copied, so later changes the caller makes to
        /// it show through here. The dashboard and graph-visibility lists start empty.
        /// </summary>
        public DeviceDisplaySettingsModel(SharedDeviceDisplaySettingsModel aSharedSettings, DevType aDeviceType,
            Configuration.Types.Configuration configuration, List<byte> channels)
        {
            InputsAsDashBoard = new List<byte>();
            ChannelsIsVisibleGraph = new List<byte>();
            SharedSettings = aSharedSettings;
            DeviceType = aDeviceType;
            Configuration = configuration;
            Channels = channels;
        }

        public void ChangeIsEnabledMinMax(bool newState)
        {
            if (ChangeIsEnabledMinMaxAction != null)
            {
                ChangeIsEnabledMinMaxAction(newState);
            }
        }

        /// <summary>
        /// Keeps InputsAsDashBoard free of duplicates. Adding an input that is already present, or
        /// removing one that is absent, leaves the list unchanged.
        /// </summary>
        public void AddInputAsDashBoard(byte input)
        {
            if (!InputsAsDashBoard.Contains(input))
            {
                InputsAsDashBoard.Add(input);
            }
        }
        public void RemoveInputAsDashBoard(byte input)
        {
            if (InputsAsDashBoard.Contains(input))
            {
                InputsAsDashBoard.Remove(input);
            }
        }


        /// <summary>
        /// Same duplicate-free rule for graph-visible channels: adding channel 3 twice leaves one
        /// entry, and one remove clears it.
        /// </summary>
        public void AddChannelIsVisibleGraph(byte channel)
        {
            if (!ChannelsIsVisibleGraph.Contains(channel))
            {
                ChannelsIsVisibleGraph.Add(channel);
            }
        }
        public void RemoveChannelIsVisibleGraph(byte channel)
        {
            if (ChannelsIsVisibleGraph.Contains(channel))
            {
                ChannelsIsVisibleGraph.Remove(channel);
            }
        }
    }

    /// <summary>
    /// Refresh settings object passed to device settings. A change to Refresh raises a notification
    /// only when the value differs.
    /// </summary>
    public class SharedDeviceDisplaySettingsModel : ModelBase
    {
        ushort refresh;
        public ushort Refresh
        {
            get { return refresh; }
            set
            {
                if (refresh != value)
                {
                    refresh = value;
                    OnPropertyChanged("Refresh");
                }
            }
        }
        /// <summary>
        /// Widens the refresh value into a tolerance. Values 0 and 1 give 2, values 2 to 9 are
        /// doubled (5 gives 10), and 10 or more get 10 added (60 gives 70).
        /// </summary>
        public int RefreshWithTolerance
        {
            get
            {
                int refreshTolerance;
                if (refresh < 2)
                {
                    refreshTolerance = 2;
                }
                else if (refresh < 10)
                {
                    refreshTolerance = refresh * 2;
                }
                else
                {
                    refreshTolerance = refresh + 10;
                }
                return refreshTolerance;
            }
        }

        /// <summary>
        /// Sets the field directly, so construction raises no Refresh notification.
        /// </summary>
        public SharedDeviceDisplaySettingsModel(ushort aRefresh)
        {
            refresh = aRefresh;
        }
    }

    /// <summary>
    /// Holds one channel's clear, min and max times with a flag saying whether they are current.
    /// The setters are private, so only the update methods and SetNotActualValues change them.
    /// </summary>
    public class MinMaxTimeMarksChannelModel : ModelBase
    {
        bool isActual;
        int channelNumber;
        DateTime clearTime;
        DateTime minTime;
        DateTime maxTime;

        public bool IsActual
        {
            get { return isActual; }
            private set
            {
                isActual = value;
                OnPropertyChanged("IsActual");
            }
        }

        public int ChannelNumber
        {
            get { return channelNumber; }
        }

        public DateTime ClearTime
        {
            get { return clearTime; }
            private set
            {
                clearTime = value;
                OnPropertyChanged("ClearTime");
            }
        }

        public DateTime MinTime
        {
            get { return minTime; }
            private set
            {
                minTime = value;
                OnPropertyChanged("MinTime");
            }
        }

        public DateTime MaxTime
        {
            get { return maxTime; }
            private set
            {
                maxTime = value;
                OnPropertyChanged("MaxTime");
            }
        }

        /// <summary>
        /// Starts with default times and IsActual false, raising no notifications.
        /// </summary>
        public MinMaxTimeMarksChannelModel(int aChannelNumber)
        {
            isActual = false;
            channelNumber = aChannelNumber;
        }

        /// <summary>
        /// The times go through their setters, so notifications fire. isActual is written straight
        /// to the field and raises none.
        /// </summary>
        public MinMaxTimeMarksChannelModel(int aChannelNumber, DateTime aClearTime, DateTime aMinTime, DateTime aMaxTime)
        {
            channelNumber = aChannelNumber;
            ClearTime = aClearTime;
            MinTime = aMinTime;
            MaxTime = aMaxTime;
            isActual = true;
        }

        /// <summary>
        /// Raises ClearTime, MinTime, MaxTime and then IsActual, and IsActual notifies even if it
        /// was already true.
        /// </summary>
        public void UpdateMinMaxMarksValue(DateTime aClearTime, DateTime aMinTime, DateTime aMaxTime)
        {
            ClearTime = aClearTime;
            MinTime = aMinTime;
            MaxTime = aMaxTime;
            IsActual = true;
        }

        /// <summary>
        /// Copies only the three times from newMarks. Its IsActual is ignored and this mark always
        /// becomes actual.
        /// </summary>
        public void UpdateMinMaxMarksValue(MinMaxTimeMarksChannelModel newMarks)
        {
            ClearTime = newMarks.ClearTime;
            MinTime = newMarks.MinTime;
            MaxTime = newMarks.MaxTime;
            IsActual = true;
        }

        /// <summary>
        /// Only clears the flag; the last clear, min and max times are kept.
        /// </summary>
        public void SetNotActualValues()
        {
            IsActual = false;
        }
    }

    /// <summary>
    /// Per-channel marks for one device. A lookup by channel number returns the first mark with
    /// that number, or null.
    /// </summary>
    public class MinMaxTimeMarksDeviceModel : ModelBase
    {
        List<MinMaxTimeMarksChannelModel> channelMinMaxTimeMarks;
        public List<MinMaxTimeMarksChannelModel> ChannelMinMaxTimeMarks
        {
            get { return channelMinMaxTimeMarks; }
        }

        /// <summary>
        /// Creates marks for channels 1 through marksNumber minus 1. For example, marksNumber 17
        /// yields 16 marks, and 0 or 1 yields none.
        /// </summary>
        public MinMaxTimeMarksDeviceModel(byte marksNumber)
        {
            lock (lockerChannelMinMaxTimeMarks)
            {
                channelMinMaxTimeMarks = new List<MinMaxTimeMarksChannelModel>();
                for (int i = 1; i < marksNumber; i++)
                {
                    channelMinMaxTimeMarks.Add(new MinMaxTimeMarksChannelModel(i));
                }
            }
        }

        public MinMaxTimeMarksChannelModel GetMinMaxTimeMarksChannel(int aChannelNumber)
        {
            return channelMinMaxTimeMarks.FirstOrDefault(m => m.ChannelNumber == aChannelNumber);
        }

        /// <summary>
        /// Finds the channel under the lock and updates it after the lock is released. An unknown
        /// channel number is ignored.
        /// </summary>
        public void UpdateMinMaxMarksValueChannel(int aChannelNumber, DateTime aClearTime, DateTime aMinTime, DateTime aMaxTime)
        {
            MinMaxTimeMarksChannelModel newMarksModel;
            lock (lockerChannelMinMaxTimeMarks)
            {
                newMarksModel = channelMinMaxTimeMarks.FirstOrDefault(m => m.ChannelNumber == aChannelNumber);
            }
            if (newMarksModel != null)
            {
                newMarksModel.UpdateMinMaxMarksValue(aClearTime, aMinTime, aMaxTime);
            }
        }

        /// <summary>
        /// Copies times channel by channel from another device model, matching on ChannelNumber.
        /// Channels absent from the source keep their values, and extra channels in the source are
        /// skipped.
        /// </summary>
        public void UpdateMinMaxMarksValue(MinMaxTimeMarksDeviceModel aMultiLoggerMinMaxTimeMarksModel)
        {
            lock (lockerChannelMinMaxTimeMarks)
            {
                foreach (var marks in channelMinMaxTimeMarks)
                {
                    var newMarks = aMultiLoggerMinMaxTimeMarksModel.GetMinMaxTimeMarksChannel(marks.ChannelNumber);
                    if (newMarks != null)
                    {
                        marks.UpdateMinMaxMarksValue(newMarks);
                    }
                }
            }
        }

        /// <summary>
        /// Marks one channel's times as not current; an unknown channel number does nothing.
        /// </summary>
        public void SetNotActualValuesChannel(int aChannelNumber)
        {
            MinMaxTimeMarksChannelModel newMarksModel;
            lock (lockerChannelMinMaxTimeMarks)
            {
                newMarksModel = channelMinMaxTimeMarks.FirstOrDefault(m => m.ChannelNumber == aChannelNumber);
            }
            if (newMarksModel != null)
            {
                newMarksModel.SetNotActualValues();
            }
        }

        /// <summary>
        /// Created by a field initializer, so it exists before the constructor body locks on it.
        /// </summary>
        private object lockerChannelMinMaxTimeMarks = new object();
    }

    /// <summary>
    /// Supplies localized choices keyed by the value they label, for example 60 paired with
    /// Minute1Str. Each getter builds a new dictionary on every read, so edits to a returned
    /// dictionary are not kept.
    /// </summary>
    public class RangesModel
    {
        public Dictionary<ushort, string> RefreshIntervals
        {
            get
            {
                var intervals = new Dictionary<ushort, string>
                {
                    {1, Melvitia.Display.Resources.StrLocal.Second1Str},
                    {2, Melvitia.Display.Resources.StrLocal.Seconds2Str},
                    {5, Melvitia.Display.Resources.StrLocal.Seconds5Str},
                    {10, Melvitia.Display.Resources.StrLocal.Seconds10Str},
                    {30, Melvitia.Display.Resources.StrLocal.Seconds30Str},
                    {60, Melvitia.Display.Resources.StrLocal.Minute1Str},
                    {300, Melvitia.Display.Resources.StrLocal.Minutes5Str},
                    {600, Melvitia.Display.Resources.StrLocal.Minutes10Str},
                    {1200, Melvitia.Display.Resources.StrLocal.Minutes20Str},
                    {1800, Melvitia.Display.Resources.StrLocal.Minutes30Str},
                    {3600, Melvitia.Display.Resources.StrLocal.Hour1Str}
                };
                return intervals;
            }
        }

        /// <summary>
        /// The same list as RefreshIntervals without the 1, 2 and 5 entries, so its shortest choice
        /// is 10.
        /// </summary>
        public Dictionary<ushort, string> RefreshIntervalsBatteryDevices
        {
            get
            {
                var intervals = new Dictionary<ushort, string>
                {
                    {10, Melvitia.Display.Resources.StrLocal.Seconds10Str},
                    {30, Melvitia.Display.Resources.StrLocal.Seconds30Str},
                    {60, Melvitia.Display.Resources.StrLocal.Minute1Str},
                    {300, Melvitia.Display.Resources.StrLocal.Minutes5Str},
                    {600, Melvitia.Display.Resources.StrLocal.Minutes10Str},
                    {1200, Melvitia.Display.Resources.StrLocal.Minutes20Str},
                    {1800, Melvitia.Display.Resources.StrLocal.Minutes30Str},
                    {3600, Melvitia.Display.Resources.StrLocal.Hour1Str}
                };
                return intervals;
            }
        }

        /// <summary>
        /// Graph range choices from 60 up to 86400, each paired with its matching resource string.
        /// </summary>
        public Dictionary<int, string> GraphRanges
        {
            get
            {
                var ranges = new Dictionary<int, string>
                {
                    {60, Melvitia.Display.Resources.StrLocal.Minute1Str},
                    {300, Melvitia.Display.Resources.StrLocal.Minutes5Str},
                    {900, Melvitia.Display.Resources.StrLocal.Minutes15Str},
                    {1800, Melvitia.Display.Resources.StrLocal.Minutes30Str},
                    {3600, Melvitia.Display.Resources.StrLocal.Hour1Str},
                    {7200, Melvitia.Display.Resources.StrLocal.Hours2Str},
                    {10800, Melvitia.Display.Resources.StrLocal.Hours3Str},
                    {21600, Melvitia.Display.Resources.StrLocal.Hours6Str},
                    {43200, Melvitia.Display.Resources.StrLocal.Hours12Str},
                    {86400, Melvitia.Display.Resources.StrLocal.Day1Str},
                };
                return ranges;
            }
        }
    }
}

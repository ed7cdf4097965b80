/*
 * Groups the channel view models of one multilogger input, or of all calculated channels when no
 * input configuration is given, and forwards display commands to them. The constructor stores the
 * shared settings, measured data and min/max marks, then builds the channel list from the
 * configuration filtered by the device settings, so those must be set before load runs. Each
 * channel's erase request is re-raised through this object's own event, which the parent device
 * view model subscribes to. Every walk over the channel list holds lockerChannels, and disposal
 * disposes each channel once.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using Melvitia.Configuration.Types.Multilogger;
using Melvitia.Display.Models;
using Melvitia.ServiceUtils;
using System.Windows;
using System.Windows.Input;
using Melvitia.CommService.Common;
using System.Windows.Threading;
using Melvitia.CommService.Common.OperationThreads.Multilogger;
using Melvitia.Display.ViewModels.Graphs;
using Melvitia.GUICompoment.MVVMCommon;
using Melvitia.Utils.ConvertUtils;
using Melvitia.Display.Resources;

namespace Melvitia.Display.ViewModels.MultiLogger
{
    public class InputViewModel : SharedPropertiesViewModel
    {
        /// <summary>
        /// Filled only by load and not refilled afterwards; every enumeration in this class holds
        /// lockerChannels while walking it.
        /// </summary>
        private ObservableCollection<MultiloggerChannelViewModel> channels;
        /// <summary>
        /// Guards channels; it must be created before load runs, because load locks it.
        /// </summary>
        private object lockerChannels;
        private string description;
        private bool isDashBoardTile;
        private bool isDisposed;
        /// <summary>
        /// Shared per-device settings: the channel filter, the graph visibility set and the
        /// dashboard input list that IsDashBoardTile edits.
        /// </summary>
        public DeviceDisplaySettingsModel DeviceSettings { get; private set; }
        /// <summary>
        /// Null when the device configuration is not a ConfigurationMultiLogger, in which case load
        /// throws on Configuration.Channels.
        /// </summary>
        public ConfigurationMultiLogger Configuration { get { return DeviceSettings.Configuration as ConfigurationMultiLogger; } }
        /// <summary>
        /// Null marks the calculated-channels group; load and IsDashBoardTile branch on it to
        /// choose the channel filter and the dashboard key.
        /// </summary>
        public DeviceInput MultiloggerInputConfiguration { get; private set; }
        public MultiloggerCurrentMeassuredDataDecoded MultiloggerCurrentMeassuredData { get; private set; }
        public MinMaxTimeMarksDeviceModel MultiLoggerMinMaxTimeMarks { get; private set; }
        public event EventHandler<EraseMinMaxValuesEventArgs> EraseMinMaxValuesEvent;

        #region PublicProperties
        /// <summary>
        /// Writes the choice into DeviceSettings under the input number, or under
        /// CALCULATED_INPUT_NUMBER for the calculated group, pushes it to every channel, and only
        /// then stores and notifies. There is no equality check, so assigning the current value
        /// again repeats the Add or Remove call on the settings.
        /// </summary>
        public bool IsDashBoardTile { get { return isDashBoardTile; } 
            set 
            {
                if (value == true)
                {
                    if (MultiloggerInputConfiguration != null)
                        DeviceSettings.AddInputAsDashBoard(MultiloggerInputConfiguration.Number);
                    else
                        DeviceSettings.AddInputAsDashBoard(DisplaySettingsConst.CALCULATED_INPUT_NUMBER);
                    lock (lockerChannels)
                    {
                        foreach (var item in channels)
                        {
                            item.IsDashBoardTile = true;
                        }
                    }
                }
                else
                {
                    if (MultiloggerInputConfiguration != null)
                        DeviceSettings.RemoveInputAsDashBoard(MultiloggerInputConfiguration.Number);
                    else
                        DeviceSettings.RemoveInputAsDashBoard(DisplaySettingsConst.CALCULATED_INPUT_NUMBER);
                    lock (lockerChannels)
                    {
                        foreach (var item in channels)
                        {
                            item.IsDashBoardTile = false;
                        }
                    }
                }
                isDashBoardTile = value;
                OnPropertyChanged("IsDashBoardTile");
            }
        }
        public ObservableCollection<MultiloggerChannelViewModel> Channels { get { return channels; } }
        public String Description 
        { 
            get { return description; } 
            set { description = value; OnPropertyChanged("Description");} 
        }
        public ICommand DashBoardTilesCommand { get; private set; }
        public ICommand DashBoardGraphsCommand { get; private set; }
        public ICommand DashBoardLinesCommand { get; private set; }
        #endregion

        #region Constructors
        /// <summary>
        /// The assignments come before load because load reads DeviceSettings, the measured data,
        /// the min/max marks, the input configuration and the lock; the commands created afterwards
        /// only route to the three dashboard methods.
        /// </summary>
        public InputViewModel(Dispatcher aMainDispatcher, DisplayModel aDisplayModel, GraphViewModel aGraphViewModel, DeviceDisplaySettingsModel aDeviceSettings, DeviceInput inputData, MultiloggerCurrentMeassuredDataDecoded aMultiloggerCurrentMeassuredData, MinMaxTimeMarksDeviceModel aMultiLoggerMinMaxTimeMarks)
            : base(aMainDispatcher, aDisplayModel, aGraphViewModel)
        {
            DeviceSettings = aDeviceSettings;
            MultiloggerCurrentMeassuredData = aMultiloggerCurrentMeassuredData;
            MultiLoggerMinMaxTimeMarks = aMultiLoggerMinMaxTimeMarks;
            channels = new ObservableCollection<MultiloggerChannelViewModel>();
            lockerChannels = new object();
            MultiloggerInputConfiguration = inputData;
            load();
            DashBoardTilesCommand = new RelayCommand((o) => { this.SetDashBoardTiles(); });
            DashBoardGraphsCommand = new RelayCommand((o) => { this.SetDashBoardGraphs(); });
            DashBoardLinesCommand = new RelayCommand((o) => { this.SetDashBoardLines(); });
        }
        #endregion

        #region PrivateMethods
        private void load()
        {
            if (MultiloggerInputConfiguration != null)
            {
                // Builds a one-based label: an input with Number 0 and description "Temp" yields
                // "IN1:  Temp", with two spaces after the colon.
                Description = "IN" + (MultiloggerInputConfiguration.Number + 1) + ":  " + MultiloggerInputConfiguration.Description;
                lock (lockerChannels)
                {
                    // Selects channels wired to this input and listed in DeviceSettings.Channels;
                    // calculated ones are skipped below because the separate calculated group
                    // shows them.
                    foreach (var item in from w in Configuration.Channels where w.Input == MultiloggerInputConfiguration.Number && DeviceSettings.Channels.Contains(w.Number) select w)
                    {
                        if (!(Melvitia.Configuration.Types.ConfUtils.IsMultiloggerChannelCalculated(item.Type.DataValue)))
                        {
                            MultiloggerChannelViewModel aChannel = new MultiloggerChannelViewModel(mainDispatcher, DisplayModel, GraphViewModel, DeviceSettings, item, MultiloggerCurrentMeassuredData.GetChannelByNumber(item.Number), MultiLoggerMinMaxTimeMarks.GetMinMaxTimeMarksChannel(item.Number));
                            // Re-raises the channel's erase request with the channel as sender, so
                            // listeners on this input can tell which channel asked; nothing
                            // happens if no one has subscribed.
                            aChannel.EraseMinMaxValuesEvent += (sender, e) =>  
                                {
                                    if (EraseMinMaxValuesEvent != null)
                                        EraseMinMaxValuesEvent.Invoke(sender, e);
                                };
                            channels.Add(aChannel);
                        }
                    }
                }
            }
            else
            {
                // The group's label gets Inputs.Count + 1 as its format argument, e.g. 4
                // configured inputs give 5, numbering it after the real inputs.
                Description = String.Format(StrLocal.CalculatedChannelsStr, Configuration.Inputs.Count + 1);
                lock (lockerChannels)
                {
                    // Takes every calculated channel present in the settings, whatever input it is
                    // attached to.
                    foreach (var item in from w in Configuration.Channels where Melvitia.Configuration.Types.ConfUtils.IsMultiloggerChannelCalculated(w.Type.DataValue)  && DeviceSettings.Channels.Contains(w.Number) select w)
                    {
                        MultiloggerChannelViewModel aChannel = new MultiloggerChannelViewModel(mainDispatcher, DisplayModel, GraphViewModel, DeviceSettings, item, MultiloggerCurrentMeassuredData.GetChannelByNumber(item.Number), MultiLoggerMinMaxTimeMarks.GetMinMaxTimeMarksChannel(item.Number));
                        aChannel.EraseMinMaxValuesEvent += (sender, e) =>  
                        {
                            if (EraseMinMaxValuesEvent != null)
                                EraseMinMaxValuesEvent.Invoke(sender, e);
                        };
                        channels.Add(aChannel);
                    }
                }
            }

            // Graph visibility is applied after both branches, so real and calculated channels
            // alike start from ChannelsIsVisibleGraph.
            lock (lockerChannels)
            {
                foreach (MultiloggerChannelViewModel aChannel in channels)
                    aChannel.IsGraphItemVisible = DeviceSettings.ChannelsIsVisibleGraph.Contains(aChannel.ChannelConfiguration.Number);
            }
        }
        #endregion
        #region Graphical methods
        /// <summary>
        /// Turns tile mode on for this input and all its channels through the IsDashBoardTile
        /// setter.
        /// </summary>
        internal void SetDashBoardTiles()
        {
            IsDashBoardTile = true;
        }

        /// <summary>
        /// Lines mode: leaves tile mode, then hides every channel's graph item.
        /// </summary>
        internal void SetDashBoardLines()
        {
            IsDashBoardTile = false;
            lock(lockerChannels)
            {
                foreach (MultiloggerChannelViewModel aChannel in channels)
                    aChannel.SetGraphItemVisibility(false);
            }
        }

        /// <summary>
        /// Graphs mode: leaves tile mode like lines mode, but shows every channel's graph item.
        /// </summary>
        internal void SetDashBoardGraphs()
        {
            IsDashBoardTile = false;
            lock (lockerChannels)
            {
                foreach (MultiloggerChannelViewModel aChannel in channels)
                    aChannel.SetGraphItemVisibility(true);
            }
        }
        #endregion

        /// <summary>
        /// Passes new data only to channels still listed in DeviceSettings.Channels;
        /// MultiloggerViewModel.NewDisplayData decodes the shared measured data object before
        /// calling this.
        /// </summary>
        internal void NewDisplayData()
        {
            double lPointInterval = DeviceSettings.SharedSettings.RefreshWithTolerance;

            lock (lockerChannels)
            {
                foreach (MultiloggerChannelViewModel channelViewModel in from w in channels where DeviceSettings.Channels.Contains(w.ChannelConfiguration.Number) select w)
                {
                    MultiloggerCurrentMeassuredData.GetChannelByNumber(channelViewModel.ChannelConfiguration.Number);
                    channelViewModel.NewDisplayData();
                }
            }
        }

        /// <summary>
        /// Unlike NewDisplayData, asks every channel to show its values again, with no settings
        /// filter.
        /// </summary>
        internal void Refresh()
        {
            lock (lockerChannels)
            {
                foreach (MultiloggerChannelViewModel channelViewModel in channels)
                {
                    channelViewModel.ShowValues();
                }
            }
        }

        #region IDisposable

        /// <summary>
        /// Channels are disposed only on the Dispose path, not from the finalizer; isDisposed makes
        /// any later call a no-op.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!this.isDisposed)
            {
                if (disposing)
                {
                    lock (lockerChannels)
                    {
                        foreach (MultiloggerChannelViewModel channel in channels)
                        {
                            channel.Dispose();
                        }
                    }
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
        ~InputViewModel()
        {
            // No cambie este código. Coloque el código de limpieza en el método "Dispose(bool disposing)".
            Dispose(disposing: false);
        }
        #endregion
    }
}

/*
 * Base view model for one logger device on the display. It owns the device's display settings and
 * exposes commands for dashboard layout, muting and deactivating the memory alarm. When
 * constructed it runs the subclass's Initialization, SetDeviceCurrentMeasuredData and Load hooks,
 * in that order. Mute and alarm-deactivate requests are forwarded through delegate fields that
 * GeneralViewModel fills when it adds the device. Subclasses supply the device data, channel list,
 * refresh and per-data update logic.
 */
using System;
using System.Collections.Generic;

using Melvitia.Configuration.Types;
using Melvitia.CommService;
using Melvitia.CommService.Common;
using Melvitia.CommService.Common.OperationThreads;
using Melvitia.Display.Models;
using Melvitia.Display.ViewModels.Graphs;
using Melvitia.GUICompoment.MVVMCommon;
using Melvitia.Types;
using Melvitia.Display.Resources;
using Melvitia.VisionDataModel;
using System.Windows.Threading;

namespace Melvitia.Display.ViewModels
{
    public abstract class DeviceViewModel : SharedPropertiesViewModel
    {
        #region Data Members
        /// <summary>
        /// Filled by GeneralViewModel when the device is first added to its list. It forwards to
        /// GeneralViewModel's handler of the same name.
        /// </summary>
        internal EventHandler<EraseMinMaxValuesEventArgs> EraseMinMaxValuesDelegate;
        bool isAlarm;
        /// <summary>
        /// Raised by DeactivateMemoryAlarmCommand with the device serial as a BCD integer;
        /// GeneralViewModel sets it when the device is added.
        /// </summary>
        internal EventHandler<DeviceEventArgs> DeactivateMemoryAlarmDelegate;
        internal EventHandler<DeviceEventArgs> MuteDelegate;
        bool canResetMinMaxValues;
        #endregion //Data Members

        #region Constructors
        /// <summary>
        /// The abstract hooks called from PrivateLoad run the subclass overrides before the
        /// subclass constructor body has run. Overrides can therefore rely only on what this
        /// constructor set and on their own field initializers.
        /// </summary>
        public DeviceViewModel(Dispatcher aMainDispatcher, DisplayModel aDisplayModel, GraphViewModel aGraphViewModel, DeviceDisplaySettingsModel deviceSettings) :
            base(aMainDispatcher, aDisplayModel, aGraphViewModel)
        {
            // DeviceSettings must be assigned before PrivateLoad, because the hooks and commands
            // read DeviceSettings.Configuration.
            this.DeviceSettings = deviceSettings;
            PrivateLoad();

            // Reset of min/max values starts enabled and then follows every
            // ChangeIsEnabledMinMaxAction raised by the settings model.
            CanResetMinMaxValues = true;
            DeviceSettings.ChangeIsEnabledMinMaxAction += (bool newState) =>
            {
                CanResetMinMaxValues = newState;
            };
        }
        #endregion //Constructors

        #region Properties
        public Melvitia.Configuration.Types.Configuration Configuration
        {
            get { return this.DeviceSettings.Configuration; }
            // The configuration is stored in the shared settings model, not in this view model.
            // The setter then raises change notices for the visibility and counter properties,
            // because subclasses derive those from the configuration.
            set
            {
                this.DeviceSettings.Configuration = value;
                OnPropertyChanged("HasCounter");
                OnPropertyChanged("IsVisbleDeactivate");
                OnPropertyChanged("IsVisbleMute");
            }
        }

        public abstract Melvitia.VisionDataModel.CommonData VisionDeviceData { get; }

        public Models.DeviceDisplaySettingsModel DeviceSettings { get; private set; }
        public bool CanResetMinMaxValues
        {
            get { return canResetMinMaxValues; }
            set
            {
                // The change notice is raised only when the value really changes, so repeated
                // settings events with the same state do not refresh bindings.
                if (canResetMinMaxValues != value)
                {
                    canResetMinMaxValues = value;
                    OnPropertyChanged("CanResetMinMaxValues");
                }
            }
        }
        public Models.MinMaxTimeMarksDeviceModel MinMaxTimeDeviceMarks { get; protected set; }

        public Melvitia.CommService.Common.OperationThreads.DeviceCurrentMeasuredDataDecoded DeviceCurrentMeasuredData { get; protected set; }

        public bool IsAlarm
        {
            get { return isAlarm; }
            set
            {
                if (isAlarm != value)
                {
                    isAlarm = value;
                    OnPropertyChanged("IsAlarm");
                }
            }
        }

        /// <summary>
        /// Hidden by default; device types that support alarm deactivation override this.
        /// </summary>
        public virtual bool IsVisbleDeactivate
        {
            get { return false; }
        }

        public virtual bool IsVisbleMute
        {
            get { return false; }
        }

        #endregion //Properties

        #region CommandDefinitions
        public System.Windows.Input.ICommand DashBoardTilesCommand { get; private set; }
        public System.Windows.Input.ICommand DashBoardGraphsCommand { get; private set; }
        public System.Windows.Input.ICommand DashBoardLinesCommand { get; private set; }
        public System.Windows.Input.ICommand DeactivateMemoryAlarmCommand { get; protected set; }

        public System.Windows.Input.ICommand MuteCommand { get; protected set; }

        public System.Windows.Input.ICommand ResetMinMaxValuesCommand { get; protected set; }
        #endregion //CommandDeclarations

        #region Private and Internal Methods
        /// <summary>
        /// The old content is always cleared. It is rebuilt only while a configuration is present,
        /// so a device without one is left empty.
        /// </summary>
        internal void ReDraw()
        {
            this.Clear();
            if(this.Configuration != null)
            {
                this.Load();
            }
        }

        void PrivateLoad()
        {
            this.Initialization();
            
            // The serial number is read when the command runs, so it follows any later
            // configuration change. With no handler attached, the command does nothing.
            DeactivateMemoryAlarmCommand = new RelayCommand(
                                    (object o) =>
                                    {
                                        if(DeactivateMemoryAlarmDelegate!=null)
                                        {
                                            DeactivateMemoryAlarmDelegate(this, new DeviceEventArgs(this.DeviceSettings.Configuration.SerialNumber.ToBCDInt()));
                                        }
                                    });
            MuteCommand = new RelayCommand(
                                    (object o) =>
                                    {
                                        if(MuteDelegate != null)
                                        {
                                            MuteDelegate(this, new DeviceEventArgs(this.DeviceSettings.Configuration.SerialNumber.ToBCDInt()));
                                        }
                                    });
            
            // The current-measured-data object is set up before Load, so Load can work with it.
            // The dashboard commands are created only after loading finishes.
            this.SetDeviceCurrentMeasuredData();

            Load();

            DashBoardTilesCommand = new RelayCommand(delegate(object o) { this.SetDashBoardTiles(); });
            DashBoardGraphsCommand = new RelayCommand(delegate(object o) { this.SetDashBoardGraphs(); });
            DashBoardLinesCommand = new RelayCommand(delegate(object o) { this.SetDashBoardLines(); });
        }
        #endregion //PrivateMethods

        #region Virtual Methods
        public abstract List<ChannelViewModel> GetChannels();
        protected abstract void Initialization();
        protected abstract void SetDeviceCurrentMeasuredData();
        protected abstract void Load();
        protected abstract void Clear();
        internal abstract void Refresh();
        /// <summary>
        /// Called by GeneralViewModel on the thread that delivered the data, not on the main
        /// dispatcher.
        /// </summary>
        public abstract void NewDisplayData(Melvitia.Configuration.Types.Configuration configuration, IReadCurrentMeasuredResponseData currentMeasuredData, DateTime valuePCTime);
        internal abstract void SetDashBoardTiles();
        internal abstract void SetDashBoardLines();
        internal abstract void SetDashBoardGraphs();
        #endregion //Virtual Methods

        #region IDisposable Members
        /// <summary>
        /// Every concrete device must supply its own disposal; GeneralViewModel calls it when the
        /// device is removed or when it is disposed itself.
        /// </summary>
        public abstract override void Dispose();
        #endregion
    }
}

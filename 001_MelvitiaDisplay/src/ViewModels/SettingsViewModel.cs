/*
 * Backs a display settings dialog: it loads the graph range and refresh intervals from a
 * DisplaySettingsModel into pending bindable values, writes them back on the apply command and
 * discards them on close. A custom display keeps one RefreshIntervalViewModel per device, while a
 * common display edits the single shared RefreshInterval of its one DeviceDisplaySettingsModel.
 * RefreshValues and ApplyChanges both branch on IsCustom the same way. ApplySettingsEvent and
 * CloseSettingsEvent let the owner react after each action.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Melvitia.Display.Models;
using Melvitia.GUICompoment.MVVMCommon;
using Melvitia.Configuration.Types;

namespace Melvitia.Display.ViewModels
{
    public class SettingsViewModel: ViewModelBase
    {
        #region Events
        
        public event EventHandler CloseSettingsEvent;
        public event EventHandler ApplySettingsEvent;
        #endregion
        #region properties 
        public DisplaySettingsModel DisplaySettingsModel { get; private set; }//model nastaveni obrazovky
        /// <summary>
        /// Set only for a common display; it stays null in custom mode, where the per-device view
        /// models hold the devices instead.
        /// </summary>
        public DeviceDisplaySettingsModel DeviceDisplaySettingsModel { get; private set; }//model nastaveni zarizeni pro obrazovku
        public Dictionary<ushort, string> GetRefreshIntervals
        {
            get
            {
                // In custom mode the model is null, so the general table is returned here and the
                // battery table is not chosen.
                if (DeviceDisplaySettingsModel != null && DeviceDisplaySettingsModel.DeviceType == Melvitia.Types.DevType.BATTERY)
                {
                    return rangesModel.RefreshIntervalsBatteryDevices;
                }
                else
                {
                    return rangesModel.RefreshIntervals;
                }
            }
        }
        public Dictionary<int, string> GetGraphRanges
        {
            get
            {
                return rangesModel.GraphRanges;
            }
        }
        #endregion

        #region bindable props
        RangesModel rangesModel;

        private ushort refreshInterval;
        public ushort RefreshInterval
        {
            get
            {
                return this.refreshInterval;
            }
            set
            {
                if (this.refreshInterval != value)
                {
                    this.refreshInterval = value;
                    OnPropertyChanged("RefreshInterval");
                }
            }
        }

        private int graphRange;
        public int GraphRange
        {
            get
            {
                return this.graphRange;
            }
            set
            {
                if (this.graphRange != value)
                {
                    this.graphRange = value;
                    OnPropertyChanged("GraphRange");
                }
            }
        }
        /// <summary>
        /// Filled only in custom mode, one entry per device, and kept in step with the device list
        /// by SettingsViewModel_ChangeSettingsEvent.
        /// </summary>
        public ObservableCollection<RefreshIntervalViewModel> RefreshIntervals { get; private set; }
        public string GraphRangeString
        {
            get
            {
                // Uses the applied GraphRange of the model, not the pending one, and throws
                // KeyNotFoundException if that value is missing from RangesModel.GraphRanges.
                return rangesModel.GraphRanges[DisplaySettingsModel.GraphRange];
            }
        }
        public bool IsVisibleAttention
        {
            get
            {
               return  (DeviceDisplaySettingsModel != null && DeviceDisplaySettingsModel.DeviceType == Melvitia.Types.DevType.BATTERY);
            }
        }
        #endregion
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="displaySettingsModel">model nastaveni obrazovky</param>
        public SettingsViewModel(DisplaySettingsModel displaySettingsModel)
        {
         
            this.DisplaySettingsModel = displaySettingsModel;
            // Only a CustomDisplaySettingsModel offers ChangeSettingsEvent; its handler re-syncs
            // RefreshIntervals with the model's Devices.
            if (DisplaySettingsModel is CustomDisplaySettingsModel)
            {
                (DisplaySettingsModel as CustomDisplaySettingsModel).ChangeSettingsEvent += SettingsViewModel_ChangeSettingsEvent;
            }
            this.RefreshIntervals = new ObservableCollection<RefreshIntervalViewModel>();
            if (displaySettingsModel.IsCustom)
            {
                foreach (DeviceDisplaySettingsModel model in displaySettingsModel.Devices)
                {
                    RefreshIntervals.Add(new RefreshIntervalViewModel(model));
                }
            }
            else
            {
                // A non-custom model is cast to CommonDisplaySettingsModel to reach its single
                // device settings.
                DeviceDisplaySettingsModel = (displaySettingsModel as CommonDisplaySettingsModel).DeviceDisplaySettingsModel;
            }
            // Must exist before any binding reads GetRefreshIntervals, GetGraphRanges or
            // GraphRangeString, which all dereference it.
            rangesModel = new RangesModel();
            displaySettingsModel.PropertyChanged += (sender, eventArgs) => {
                if (eventArgs.PropertyName == "GraphRange")
                {
                    OnPropertyChanged("GraphRangeString");    
                }
            };
            // Loads the pending values from the model so the dialog opens showing the current
            // settings.
            this.RefreshValues();
            this.initCommand();
        }

        private void SettingsViewModel_ChangeSettingsEvent(object sender, EventArgs e)
        {
            // Changes are gathered first and applied after both loops, because adding to or
            // removing from an ObservableCollection while enumerating it throws
            // InvalidOperationException. Example: devices A and B are shown and the model now
            // holds B and C; A goes to toDel, C to toAdd, and B keeps its view model with any
            // pending edit.
            List<RefreshIntervalViewModel> toDel  = new List<RefreshIntervalViewModel>();
            List < RefreshIntervalViewModel > toAdd   = new List<RefreshIntervalViewModel>();
            foreach (RefreshIntervalViewModel refresh in RefreshIntervals)
            {
                if (!DisplaySettingsModel.Devices.Contains(refresh.DeviceDisplaySettingsModel))
                {
                    toDel.Add(refresh);
                }
            }
            foreach (var item in DisplaySettingsModel.Devices)
            {
                // A device that already has a view model keeps it, so its unapplied interval is
                // not lost.
                if (RefreshIntervals.FirstOrDefault(r => r.DeviceDisplaySettingsModel == item) == null)
                {
                    toAdd.Add(new RefreshIntervalViewModel(item));
                }
            }
            foreach (var item in toDel)
            {
                RefreshIntervals.Remove(item);
            }
            foreach (var item in toAdd)
            {
                 RefreshIntervals.Add(item);
            }
        }

        #region Commands
        public ICommand ApplyChangesCommand { get; private set; }
        public ICommand CloseDisplaySettingsCommand { get; private set; }
        private void initCommand()
        {
            ApplyChangesCommand = new RelayCommand((o) =>
            {
                this.ApplyChanges();
            });
            CloseDisplaySettingsCommand = new RelayCommand((o) =>
            {
                this.CloseSettings();
            });
        }
        private void ApplyChanges()
        {
            // The graph range is written in both modes; only the refresh interval branches on
            // IsCustom.
            DisplaySettingsModel.GraphRange = GraphRange;
            if (DisplaySettingsModel.IsCustom)
            {
                foreach (RefreshIntervalViewModel refreshIntervalModel in RefreshIntervals)
                {
                    refreshIntervalModel.Apply();
                }
            }
            else
            {
                DeviceDisplaySettingsModel.SharedSettings.Refresh = RefreshInterval;
            }

            // Raised after the model is updated, so handlers see the new values.
            if (ApplySettingsEvent != null)
            {
                ApplySettingsEvent(this, new EventArgs());
            }
        }
        private void CloseSettings()
        {
            if (CloseSettingsEvent != null)
            {
                CloseSettingsEvent(this, new EventArgs());
            }
            // Reloads from the model after closing, so edits that were never applied are dropped
            // and the next opening starts from the stored settings.
            RefreshValues();
        }
        #endregion
        #region Public methods
        public void RefreshValues()
        {
            // Mirrors ApplyChanges in the other direction: per-device view models reload
            // themselves, the common case reads the shared setting.
            if (DisplaySettingsModel.IsCustom)
            {
                foreach (RefreshIntervalViewModel refreshIntervalModel in RefreshIntervals)
                {
                    refreshIntervalModel.Refresh();
                }
            }
            else
            {
                RefreshInterval = DeviceDisplaySettingsModel.SharedSettings.Refresh;
            }
            GraphRange = DisplaySettingsModel.GraphRange;
        }
        #endregion
    }
}

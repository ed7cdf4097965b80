/*
 * Holds one device's refresh interval as a pending, bindable value kept apart from the shared
 * settings of its DeviceDisplaySettingsModel. The constructor copies the current setting in
 * through Refresh, the view edits RefreshInterval, and Apply writes it back to
 * SharedSettings.Refresh; until Apply runs, the model is untouched. A listener on the shared
 * settings keeps RefreshIntervalString in step with the applied value.
 */
using System.Collections.Generic;
using Melvitia.GUICompoment.MVVMCommon;
using Melvitia.Display.Models;

namespace Melvitia.Display.ViewModels
{
    public class RefreshIntervalViewModel : ViewModelBase
    {
        #region privates
        RangesModel rangesModel;
        ushort refreshInterval;

        #endregion
        #region properties
        public DeviceDisplaySettingsModel DeviceDisplaySettingsModel { get; private set; }
        public string RefreshIntervalString
        {
            get
            {
                // Reflects the applied model value, not the pending RefreshInterval, and throws
                // KeyNotFoundException when that value is not a key of
                // RangesModel.RefreshIntervals.
                return rangesModel.RefreshIntervals[DeviceDisplaySettingsModel.SharedSettings.Refresh];
            }
        }
        
        public Dictionary<ushort, string> GetRefreshIntervals
        {
            get
            {
                // Battery devices get their own table of choices; a null model falls through to
                // the general table.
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
        /// <summary>
        /// bindable Interval obnoveni obrazovky na zarizeni
        /// </summary>
        public ushort RefreshInterval
        {
            get
            {
                return this.refreshInterval;
            }
            set
            {
                // Notifies only on a real change, so reloading the same value from the model
                // raises no PropertyChanged.
                if (this.refreshInterval != value)
                {
                    this.refreshInterval = value;
                    OnPropertyChanged("RefreshInterval");
                }
            }
        }
        /// <summary>
        /// gets whether the attention note for battery devices is visible
        /// </summary>
        public bool IsVisibleAttention
        {
            get
            {
                return (DeviceDisplaySettingsModel != null && DeviceDisplaySettingsModel.DeviceType == Melvitia.Types.DevType.BATTERY);
            }
        }
        #endregion
        /// <summary>
        /// konstruktor 
        /// </summary>
        /// <param name="aDeviceDisplaySettingsModel">model nastaveni zarizeni pro obrazovku</param>
        public RefreshIntervalViewModel(DeviceDisplaySettingsModel aDeviceDisplaySettingsModel)
        {
            rangesModel = new RangesModel();
            DeviceDisplaySettingsModel = aDeviceDisplaySettingsModel;
            // Forwards a change of the model's Refresh as RefreshIntervalString, so the label
            // follows the applied value, for example after Apply.
            DeviceDisplaySettingsModel.SharedSettings.PropertyChanged += (sender, eventArgs) => {
                if (eventArgs.PropertyName == "Refresh")
                {
                    OnPropertyChanged("RefreshIntervalString");    
                }
                
            };
            // Must run after DeviceDisplaySettingsModel is assigned, because Refresh reads it.
            this.Refresh();
        }
        /// <summary>
        /// obnovi hodnotu o aktualni hodnotu v <see cref="DeviceDisplaySettingsModel" />
        /// </summary>
        public void Refresh()
        {
            RefreshInterval = DeviceDisplaySettingsModel.SharedSettings.Refresh;
        }
        /// <summary>
        /// aplikuje nastaven do <see cref="DeviceDisplaySettingsModel" />
        /// </summary>
        internal void Apply()
        {
            DeviceDisplaySettingsModel.SharedSettings.Refresh = RefreshInterval;
        }
    }
}

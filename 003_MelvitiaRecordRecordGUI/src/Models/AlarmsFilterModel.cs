using Melvitia.GUICompoment.MVVMCommon;

namespace Melvitia.Record.RecordGUI.Models
{
    /// <summary>
    /// Alarm part of the filter.
    /// </summary>
    public class AlarmsFilterModel : ModelBase
    {
        #region Variables

        private bool isOnlyAlarms;

        #endregion Variables

        #region Properties

        /// <summary>
        /// Gets or sets whether only the rows where a shown channel is in alarm pass.
        /// </summary>
        public bool IsOnlyAlarms
        {
            get { return isOnlyAlarms; }
            set
            {
                isOnlyAlarms = value;
                OnPropertyChanged("IsOnlyAlarms");
                OnPropertyChanged("IsAlarmChanged");
            }
        }

        /// <summary>
        /// Gets or sets whether the alarm filter differs from its default; setting false restores the default.
        /// </summary>
        public bool IsAlarmChanged
        {
            get { return isOnlyAlarms; }
            set { IsOnlyAlarms = value; }
        }

        #endregion Properties
    }
}

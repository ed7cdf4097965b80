namespace Melvitia.Configuration.Types.RSLogger
{
    /// <summary>
    /// Alarm limits of an RSLogger channel.
    /// </summary>
    public class ChannelAlarm
    {
        #region Variables

        private bool enabled;

        private float limitBottom;

        private float limitUpper;

        #endregion Variables

        #region Properties

        /// <summary>Gets or sets whether the alarm is on.</summary>
        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; }
        }

        /// <summary>Gets or sets the lower limit: values under it are in alarm.</summary>
        public float LimitBottom
        {
            get { return limitBottom; }
            set { limitBottom = value; }
        }

        /// <summary>Gets or sets the upper limit: values over it are in alarm.</summary>
        public float LimitUpper
        {
            get { return limitUpper; }
            set { limitUpper = value; }
        }

        #endregion Properties
    }
}

namespace Melvitia.Configuration.Types.ULogger
{
    /// <summary>
    /// Recalculation of a ULogger channel's measured value (e.g. pressure to sea level).
    /// </summary>
    public class ChannelRecalculation
    {
        #region Variables

        private bool enabled;

        #endregion Variables

        #region Properties

        /// <summary>
        /// Gets or sets whether the logger reports the recalculated value instead of the measured one.
        /// </summary>
        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; }
        }

        #endregion Properties
    }
}

namespace Melvitia.Configuration.Types.ULogger
{
    /// <summary>
    /// Configuration of one ULogger channel: channels 1 to 8 measure, channels 9 to 13 are the humidity
    /// quantities the display computes.
    /// </summary>
    public class ChannelULogger : ChannelBase
    {
        #region Variables

        private ChannelTypeEnum type;

        private bool measuring;

        private readonly ChannelRecalculation recalculation;

        private string binarDescriptionOn;

        private string binarDescriptionOff;

        #endregion Variables

        #region Constructors

        /// <summary>
        /// Creates a measuring channel of a configuration (as the display adds its computed channels).
        /// </summary>
        /// <param name="configuration">Configuration the channel belongs to.</param>
        public ChannelULogger(ConfigurationULogger configuration)
        {
            measuring = true;
            recalculation = new ChannelRecalculation();
        }

        #endregion Constructors

        #region Properties

        /// <summary>Gets or sets the quantity of the channel.</summary>
        public ChannelTypeEnum Type
        {
            get { return type; }
            set { type = value; }
        }

        /// <summary>Gets or sets whether the channel measures.</summary>
        public bool Measuring
        {
            get { return measuring; }
            set { measuring = value; }
        }

        /// <summary>Gets the recalculation setting of the channel.</summary>
        public ChannelRecalculation Recalculation
        {
            get { return recalculation; }
        }

        /// <summary>Gets whether the channel is a binary (two-state) input.</summary>
        public bool IsBinar
        {
            get { return type == ChannelTypeEnum.Binary; }
        }

        /// <summary>Gets or sets the text of the binary input's "on" state.</summary>
        public string BinarDescriptionOn
        {
            get { return binarDescriptionOn; }
            set { binarDescriptionOn = value; }
        }

        /// <summary>Gets or sets the text of the binary input's "off" state.</summary>
        public string BinarDescriptionOff
        {
            get { return binarDescriptionOff; }
            set { binarDescriptionOff = value; }
        }

        #endregion Properties

        #region Internal methods

        /// <summary>
        /// True when the other channel is shown the same way.
        /// </summary>
        internal bool IsSameSettings(ChannelULogger other)
        {
            return IsSameBase(other) && type == other.type && measuring == other.measuring
                && binarDescriptionOn == other.binarDescriptionOn && binarDescriptionOff == other.binarDescriptionOff;
        }

        #endregion Internal methods
    }
}

using Melvitia.Types;

namespace Melvitia.Configuration.Types
{
    /// <summary>
    /// Configuration of one device.
    /// </summary>
    public abstract class Configuration
    {
        #region Variables

        private FourBytesType serialNumber;

        private string deviceDescription;

        private byte confNumber;

        #endregion Variables

        #region Properties

        /// <summary>
        /// Gets or sets the serial number (eight BCD digits).
        /// </summary>
        public FourBytesType SerialNumber
        {
            get { return serialNumber; }
            set { serialNumber = value; }
        }

        /// <summary>
        /// Gets or sets the user's description of the device.
        /// </summary>
        public string DeviceDescription
        {
            get { return deviceDescription; }
            set { deviceDescription = value; }
        }

        /// <summary>
        /// Gets or sets the configuration number; the device changes it with each new configuration.
        /// </summary>
        public byte ConfNumber
        {
            get { return confNumber; }
            set { confNumber = value; }
        }

        #endregion Properties

        #region Public methods

        /// <summary>
        /// Description of a channel with its unit, e.g. "Temperature [°C]".
        /// </summary>
        /// <param name="number">Channel number.</param>
        /// <returns>The description, or an empty text when the channel does not exist.</returns>
        public string GetChannelDescriptionExt(int number)
        {
            IChannel channel = GetChannel(number);
            return channel == null ? string.Empty : channel.Description + " [" + channel.PhysicalUnit + "]";
        }

        /// <summary>
        /// Tells whether a channel is binary and gives the texts of its two states.
        /// </summary>
        /// <param name="number">Channel number.</param>
        /// <param name="stateTrueDesc">Text of state 1 (null for an analog channel).</param>
        /// <param name="stateFalseDesc">Text of state 0 (null for an analog channel).</param>
        /// <returns>True for a binary channel.</returns>
        public abstract bool GetChannelBinaryDescription(int number, out string stateTrueDesc, out string stateFalseDesc);

        #endregion Public methods

        #region Protected methods

        /// <summary>
        /// Finds a channel by its number.
        /// </summary>
        /// <param name="number">Channel number.</param>
        /// <returns>The channel, or null.</returns>
        protected abstract IChannel GetChannel(int number);

        #endregion Protected methods
    }
}

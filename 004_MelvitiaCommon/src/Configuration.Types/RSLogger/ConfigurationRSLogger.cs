using System.Collections.Generic;
using System.Linq;

namespace Melvitia.Configuration.Types.RSLogger
{
    /// <summary>
    /// Configuration of an RSLogger (or of its RLogger variant).
    /// </summary>
    public class ConfigurationRSLogger : Configuration
    {
        #region Variables

        private readonly List<ChannelRSLogger> channels;

        private DeviceTypeEnum kind;

        private bool isRLogger;

        private byte[] firmware;

        #endregion Variables

        #region Constructors

        /// <summary>
        /// Creates a configuration without channels.
        /// </summary>
        public ConfigurationRSLogger()
        {
            channels = new List<ChannelRSLogger>();
            firmware = new byte[0];
        }

        #endregion Constructors

        #region Properties

        /// <summary>Gets the channels.</summary>
        public List<ChannelRSLogger> Channels
        {
            get { return channels; }
        }

        /// <summary>Gets or sets the variant of the device.</summary>
        public DeviceTypeEnum Kind
        {
            get { return kind; }
            set { kind = value; }
        }

        /// <summary>Gets or sets whether the device is an RLogger.</summary>
        public bool IsRLogger
        {
            get { return isRLogger; }
            set { isRLogger = value; }
        }

        /// <summary>Gets or sets the firmware version, most significant part first (e.g. 18, 2).</summary>
        public byte[] Firmware
        {
            get { return firmware; }
            set { firmware = value; }
        }

        #endregion Properties

        #region Public methods

        /// <summary>
        /// True when the firmware version is the given one or newer, comparing part by part.
        /// </summary>
        /// <param name="version">Version, most significant part first.</param>
        public bool FirmwareGreaterEqualsThen(byte[] version)
        {
            for (int i = 0; i < version.Length; i++)
            {
                byte part = i < firmware.Length ? firmware[i] : (byte)0;
                if (part != version[i])
                {
                    return part > version[i];
                }
            }

            return true;
        }

        /// <inheritdoc/>
        public override bool GetChannelBinaryDescription(int number, out string stateTrueDesc, out string stateFalseDesc)
        {
            ChannelRSLogger channel = channels.FirstOrDefault(ch => ch.Number == number);
            bool isBinar = channel != null && channel.IsBinar;
            stateTrueDesc = isBinar ? channel.BinarStateOnDescription : null;
            stateFalseDesc = isBinar ? channel.BinarStateOffDescription : null;
            return isBinar;
        }

        #endregion Public methods

        #region Protected methods

        /// <inheritdoc/>
        protected override IChannel GetChannel(int number)
        {
            return channels.FirstOrDefault(ch => ch.Number == number);
        }

        #endregion Protected methods
    }
}

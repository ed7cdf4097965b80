using System.Collections.Generic;
using System.Linq;

namespace Melvitia.Configuration.Types.ULogger
{
    /// <summary>
    /// Configuration of a ULogger.
    /// </summary>
    public class ConfigurationULogger : Configuration
    {
        #region Variables

        private readonly List<ChannelULogger> channels;

        private byte devKind;

        private TemperatureUnitEnum temperatureUnitDefault;

        private float pressureDefaultAtmospheric;

        private ConfPressTypeEnum pressureUnit;

        private bool acousticAlarm;

        private bool memoryAlarm;

        #endregion Variables

        #region Constructors

        /// <summary>
        /// Creates a configuration without channels, measuring in degrees Celsius and hectopascals,
        /// with the standard atmosphere as default pressure.
        /// </summary>
        public ConfigurationULogger()
        {
            channels = new List<ChannelULogger>();
            pressureDefaultAtmospheric = 1013.25f;
        }

        #endregion Constructors

        #region Properties

        /// <summary>Gets the channels.</summary>
        public List<ChannelULogger> Channels
        {
            get { return channels; }
        }

        /// <summary>Gets or sets the device variant; 128 is the basic variant (no record, no min/max times).</summary>
        public byte DevKind
        {
            get { return devKind; }
            set { devKind = value; }
        }

        /// <summary>Gets or sets the unit the logger measures temperatures in.</summary>
        public TemperatureUnitEnum TemperatureUnitDefault
        {
            get { return temperatureUnitDefault; }
            set { temperatureUnitDefault = value; }
        }

        /// <summary>Gets or sets the atmospheric pressure in hPa used when no pressure channel measures it.</summary>
        public float PressureDefaultAtmospheric
        {
            get { return pressureDefaultAtmospheric; }
            set { pressureDefaultAtmospheric = value; }
        }

        /// <summary>Gets or sets the unit the logger measures pressure in.</summary>
        public ConfPressTypeEnum PressureUnit
        {
            get { return pressureUnit; }
            set { pressureUnit = value; }
        }

        /// <summary>Gets or sets whether the logger sounds its alarms.</summary>
        public bool AcousticAlarm
        {
            get { return acousticAlarm; }
            set { acousticAlarm = value; }
        }

        /// <summary>Gets or sets whether the logger raises an alarm when its memory is over 95 % full.</summary>
        public bool MemoryAlarm
        {
            get { return memoryAlarm; }
            set { memoryAlarm = value; }
        }

        #endregion Properties

        #region Public methods

        /// <summary>
        /// True when the other configuration has the same channels, in the same order, shown the same way.
        /// </summary>
        public bool IsSameChannelsSettings(ConfigurationULogger other)
        {
            return channels.Count == other.channels.Count && channels.Zip(other.channels, (a, b) => a.IsSameSettings(b)).All(same => same);
        }

        /// <summary>
        /// A binary channel's state 1 shows the "on" text and state 0 the "off" text, as the channel view shows them.
        /// </summary>
        public override bool GetChannelBinaryDescription(int number, out string stateTrueDesc, out string stateFalseDesc)
        {
            ChannelULogger channel = channels.FirstOrDefault(ch => ch.Number == number);
            bool isBinar = channel != null && channel.IsBinar;
            stateTrueDesc = isBinar ? channel.BinarDescriptionOn : null;
            stateFalseDesc = isBinar ? channel.BinarDescriptionOff : null;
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

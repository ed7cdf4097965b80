using System.Linq;
using Melvitia.Configuration.Types.Multilogger;
using Melvitia.Configuration.Types.ULogger;

namespace Melvitia.Configuration.Types
{
    /// <summary>
    /// Questions the display asks of device configurations.
    /// </summary>
    public static class ConfUtils
    {
        #region Constants

        /// <summary>
        /// Multilogger channel types from this code up are quantities the logger computes from other channels.
        /// </summary>
        private const byte FirstCalculatedMultiloggerChannelType = 0x80;

        #endregion Constants

        #region ULogger

        /// <summary>
        /// The memory alarm can be deactivated when the configuration enables it.
        /// </summary>
        public static bool IsUloggerVisbleDeactivate(ConfigurationULogger configuration)
        {
            return configuration.MemoryAlarm;
        }

        /// <summary>
        /// The alarm can be muted when the configuration enables the acoustic alarm.
        /// </summary>
        public static bool IsUloggerVisbleMute(ConfigurationULogger configuration)
        {
            return configuration.AcousticAlarm;
        }

        /// <summary>
        /// Humidity quantities can be computed when the logger measures both temperature and relative humidity.
        /// </summary>
        public static bool HasUloggerComputedValues(ConfigurationULogger configuration)
        {
            return FirstOrDefaultULoggerTemperatureChannel(configuration) != null && FirstOrDefaultULoggerRHChannel(configuration) != null;
        }

        /// <summary>
        /// First measuring temperature channel, or null.
        /// </summary>
        public static ChannelULogger FirstOrDefaultULoggerTemperatureChannel(ConfigurationULogger configuration)
        {
            return configuration.Channels.FirstOrDefault(ch => ch.Measuring && ch.Type == ChannelTypeEnum.Temperature);
        }

        /// <summary>
        /// First measuring relative humidity channel, or null.
        /// </summary>
        public static ChannelULogger FirstOrDefaultULoggerRHChannel(ConfigurationULogger configuration)
        {
            return configuration.Channels.FirstOrDefault(ch => ch.Measuring && ch.Type == ChannelTypeEnum.RelativeHumidity);
        }

        /// <summary>
        /// Pressure unit of a ULogger configuration's pressure unit code.
        /// </summary>
        public static PressureUnitEnum GetPressUnitEnumFromConfPressType(ConfPressTypeEnum confPressType)
        {
            switch (confPressType)
            {
                case ConfPressTypeEnum.HPA:
                    return PressureUnitEnum.Hectopascal;
                case ConfPressTypeEnum.KPA:
                    return PressureUnitEnum.Kilopascal;
                case ConfPressTypeEnum.MBAR:
                    return PressureUnitEnum.Millibar;
                case ConfPressTypeEnum.MMHG:
                    return PressureUnitEnum.MmHg;
                case ConfPressTypeEnum.INHG:
                    return PressureUnitEnum.InHg;
                case ConfPressTypeEnum.PSI:
                    return PressureUnitEnum.Psi;
                default:
                    return PressureUnitEnum.Pascal;
            }
        }

        #endregion ULogger

        #region Multilogger

        /// <summary>
        /// The memory alarm can be deactivated when the configuration enables it.
        /// </summary>
        public static bool IsMultiloggerVisbleDeactivate(ConfigurationMultiLogger configuration)
        {
            return configuration.MemoryAlarm;
        }

        /// <summary>
        /// The alarm can be muted when the configuration enables the acoustic alarm.
        /// </summary>
        public static bool IsMultiloggerVisbleMute(ConfigurationMultiLogger configuration)
        {
            return configuration.AcousticAlarm;
        }

        /// <summary>
        /// True for a channel type the Multilogger computes from other channels rather than measures on an input.
        /// </summary>
        /// <param name="channelType">Channel type code.</param>
        public static bool IsMultiloggerChannelCalculated(byte channelType)
        {
            return channelType >= FirstCalculatedMultiloggerChannelType;
        }

        #endregion Multilogger
    }
}

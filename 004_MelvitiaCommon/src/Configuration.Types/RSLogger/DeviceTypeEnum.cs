namespace Melvitia.Configuration.Types.RSLogger
{
    /// <summary>
    /// Variant of an RSLogger.
    /// </summary>
    public enum DeviceTypeEnum
    {
        /// <summary>Standard RSLogger.</summary>
        RSLOGGER,

        /// <summary>RSLogger measuring the mixing ratio (channel 3 valid from 10 up).</summary>
        RSLOGGER_MIX_RATIO,

        /// <summary>RSLogger with a CO2 sensor and fast reading: keeps no minima and maxima.</summary>
        RSLOGGER_CO2_HF
    }
}

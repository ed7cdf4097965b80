namespace Melvitia.Configuration.Types
{
    /// <summary>
    /// Quantity a ULogger channel measures or the display computes for it.
    /// The two spellings of each computed quantity are the same value.
    /// </summary>
    public enum ChannelTypeEnum
    {
        /// <summary>Temperature.</summary>
        Temperature,

        /// <summary>Relative humidity (%).</summary>
        RelativeHumidity,

        /// <summary>Atmospheric pressure.</summary>
        BARO,

        /// <summary>Binary (two-state) input.</summary>
        Binary,

        /// <summary>Battery capacity (%).</summary>
        BatteryCapacity,

        /// <summary>Absolute humidity, computed.</summary>
        AbsoluteHumidity,

        /// <summary>Same as <see cref="AbsoluteHumidity"/>.</summary>
        ABSOL_HUM = AbsoluteHumidity,

        /// <summary>Specific humidity, computed.</summary>
        SpecificHumidity,

        /// <summary>Same as <see cref="SpecificHumidity"/>.</summary>
        SPECIF_HUM = SpecificHumidity,

        /// <summary>Mixing ratio, computed.</summary>
        MixingRatio,

        /// <summary>Same as <see cref="MixingRatio"/>.</summary>
        MIX_RATIO = MixingRatio,

        /// <summary>Specific enthalpy, computed.</summary>
        SpecificEnthalpy,

        /// <summary>Same as <see cref="SpecificEnthalpy"/>.</summary>
        SPECIF_ENTHALPY = SpecificEnthalpy,

        /// <summary>Humidex, computed.</summary>
        Humidex,

        /// <summary>Same as <see cref="Humidex"/>.</summary>
        HUM_INDEX = Humidex
    }
}

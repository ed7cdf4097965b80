namespace Melvitia.Configuration.Types
{
    /// <summary>
    /// Quantity the display computes from a device's temperature and relative humidity.
    /// Both spellings of the mixing ratio are the same value.
    /// </summary>
    public enum ComputedQuantitiesEnum
    {
        /// <summary>Dew point temperature.</summary>
        DewPoint,

        /// <summary>Absolute humidity (g/m3).</summary>
        AbsoluteHumidity,

        /// <summary>Specific humidity (g/kg).</summary>
        SpecificHumidity,

        /// <summary>Mixing ratio (g/kg).</summary>
        MixRatio,

        /// <summary>Same as <see cref="MixRatio"/>.</summary>
        MixingRatio = MixRatio,

        /// <summary>Specific enthalpy (kJ/kg).</summary>
        SpecificEnthalpy,

        /// <summary>Humidex.</summary>
        Humidex
    }
}

namespace Melvitia.Configuration.Types.ULogger
{
    /// <summary>
    /// Pressure unit code of a ULogger configuration.
    /// </summary>
    public enum ConfPressTypeEnum : byte
    {
        /// <summary>Hectopascal.</summary>
        HPA,

        /// <summary>Kilopascal.</summary>
        KPA,

        /// <summary>Millibar.</summary>
        MBAR,

        /// <summary>Millimetre of mercury.</summary>
        MMHG,

        /// <summary>Inch of mercury.</summary>
        INHG,

        /// <summary>Pound per square inch.</summary>
        PSI
    }
}

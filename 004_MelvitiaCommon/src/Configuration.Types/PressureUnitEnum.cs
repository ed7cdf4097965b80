namespace Melvitia.Configuration.Types
{
    /// <summary>
    /// Pressure unit.
    /// </summary>
    public enum PressureUnitEnum
    {
        /// <summary>Pascal.</summary>
        Pascal,

        /// <summary>Hectopascal.</summary>
        Hectopascal,

        /// <summary>Kilopascal.</summary>
        Kilopascal,

        /// <summary>Millibar.</summary>
        Millibar,

        /// <summary>Millimetre of mercury.</summary>
        MmHg,

        /// <summary>Inch of mercury.</summary>
        InHg,

        /// <summary>Pound per square inch.</summary>
        Psi
    }
}

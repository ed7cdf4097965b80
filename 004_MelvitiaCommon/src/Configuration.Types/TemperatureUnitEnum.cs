namespace Melvitia.Configuration.Types
{
    /// <summary>
    /// Temperature unit. Both spellings are the same value.
    /// </summary>
    public enum TemperatureUnitEnum
    {
        /// <summary>Degree Celsius.</summary>
        Celsius = 0,

        /// <summary>Same as <see cref="Celsius"/>.</summary>
        CELSIUS = Celsius,

        /// <summary>Degree Fahrenheit.</summary>
        Fahrenheit = 1,

        /// <summary>Same as <see cref="Fahrenheit"/>.</summary>
        FAHRENHEIT = Fahrenheit
    }
}

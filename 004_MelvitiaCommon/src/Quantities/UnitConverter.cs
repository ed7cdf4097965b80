using Melvitia.Configuration.Types;

namespace Melvitia.Quantities
{
    /// <summary>
    /// Converts values between units of one quantity.
    /// </summary>
    public static class UnitConverter
    {
        #region Public methods

        /// <summary>
        /// Converts a temperature.
        /// </summary>
        /// <param name="value">Temperature in unit <paramref name="from"/>.</param>
        /// <param name="from">Unit of the value.</param>
        /// <param name="to">Unit of the result.</param>
        /// <returns>Temperature in unit <paramref name="to"/>.</returns>
        public static float ConvertValue(float value, TemperatureUnitEnum from, TemperatureUnitEnum to)
        {
            if (from == to)
            {
                return value;
            }

            return to == TemperatureUnitEnum.Fahrenheit ? (value * 1.8f) + 32f : (value - 32f) / 1.8f;
        }

        /// <summary>
        /// Converts a pressure.
        /// </summary>
        /// <param name="value">Pressure in unit <paramref name="from"/>.</param>
        /// <param name="from">Unit of the value.</param>
        /// <param name="to">Unit of the result.</param>
        /// <returns>Pressure in unit <paramref name="to"/>.</returns>
        public static float ConvertValue(float value, PressureUnitEnum from, PressureUnitEnum to)
        {
            if (from == to)
            {
                return value;
            }

            return (float)(value * PascalsPerUnit(from) / PascalsPerUnit(to));
        }

        #endregion Public methods

        #region Private methods

        // Size of one unit in pascals.
        private static double PascalsPerUnit(PressureUnitEnum unit)
        {
            switch (unit)
            {
                case PressureUnitEnum.Hectopascal:
                case PressureUnitEnum.Millibar:
                    return 100.0;
                case PressureUnitEnum.Kilopascal:
                    return 1000.0;
                case PressureUnitEnum.MmHg:
                    return 133.322387415;
                case PressureUnitEnum.InHg:
                    return 3386.389;
                case PressureUnitEnum.Psi:
                    return 6894.757293168;
                default:
                    return 1.0;
            }
        }

        #endregion Private methods
    }
}

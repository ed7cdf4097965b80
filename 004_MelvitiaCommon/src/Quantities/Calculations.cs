using System;
using Melvitia.Types;
using Melvitia.Utils.ConvertUtils;

namespace Melvitia.Quantities
{
    /// <summary>
    /// Physical quantities computed from measured values. Temperatures are in °C, relative humidity in %,
    /// pressure in Pa. When an input is not a valid measurement, the result is that input (its error).
    /// Water vapour pressure follows the Magnus formula over water (Sonntag 1990):
    /// e = RH / 100 · 6.112 hPa · exp(17.62 · t / (243.12 + t)).
    /// </summary>
    public static class Calculations
    {
        #region Constants

        // Magnus constants of the current (Sonntag 1990) and of the older (Magnus-Tetens) dew point formula.
        private const double MagnusA = 17.62;
        private const double MagnusB = 243.12;
        private const double MagnusOldA = 17.27;
        private const double MagnusOldB = 237.7;

        // Saturation vapour pressure at 0 °C in hPa.
        private const double MagnusE0 = 6.112;

        // Ratio of the molar masses of water and dry air.
        private const double Epsilon = 0.622;

        // Ni1000 (DIN 43760, 6180 ppm/K): R = R0 (1 + A t + B t² + D t⁴ + F t⁶).
        private const double NiA = 5.485e-3;
        private const double NiB = 6.650e-6;
        private const double NiD = 2.805e-11;
        private const double NiF = -2.000e-17;

        // Pt1000 (IEC 60751): R = R0 (1 + A t + B t² + C (t - 100) t³), the C term below 0 °C only.
        private const double PtA = 3.9083e-3;
        private const double PtB = -5.775e-7;
        private const double PtC = -4.183e-12;

        // Resistance of the Ni1000 and Pt1000 sensors at 0 °C in ohms.
        private const double R0 = 1000.0;

        #endregion Constants

        #region Humidity

        /// <summary>
        /// Dew point (°C) by the Magnus formula with the constants of Sonntag 1990 (17.62; 243.12 °C).
        /// </summary>
        /// <param name="t">Temperature (°C).</param>
        /// <param name="rh">Relative humidity (%).</param>
        public static FloatAndState CalcDewPoint_New(FloatAndState t, FloatAndState rh)
        {
            return Invalid(t, rh) ?? Valid(DewPoint(t.Value, rh.Value, MagnusA, MagnusB));
        }

        /// <summary>
        /// Dew point (°C) by the Magnus formula with the older constants (17.27; 237.7 °C) of earlier firmware.
        /// </summary>
        /// <param name="t">Temperature (°C).</param>
        /// <param name="rh">Relative humidity (%).</param>
        public static FloatAndState CalcDewPoint_Old(FloatAndState t, FloatAndState rh)
        {
            return Invalid(t, rh) ?? Valid(DewPoint(t.Value, rh.Value, MagnusOldA, MagnusOldB));
        }

        /// <summary>
        /// Absolute humidity (g/m3): 216.7 · e[hPa] / T[K].
        /// </summary>
        /// <param name="t">Temperature (°C).</param>
        /// <param name="rh">Relative humidity (%).</param>
        public static FloatAndState CalcAbsHum(FloatAndState t, FloatAndState rh)
        {
            return Invalid(t, rh) ?? Valid(216.7 * VapourPressure(t.Value, rh.Value) / (t.Value + 273.15));
        }

        /// <summary>
        /// Mixing ratio (g of water per kg of dry air): 622 · e / (p - e).
        /// </summary>
        /// <param name="t">Temperature (°C).</param>
        /// <param name="rh">Relative humidity (%).</param>
        /// <param name="pressure">Atmospheric pressure (Pa).</param>
        public static FloatAndState CalcMixRatio(FloatAndState t, FloatAndState rh, float pressure)
        {
            return Invalid(t, rh) ?? Valid(1000.0 * MixRatio(t.Value, rh.Value, pressure));
        }

        /// <summary>
        /// Specific humidity (g of water per kg of moist air): 622 · e / (p - 0.378 · e).
        /// </summary>
        /// <param name="t">Temperature (°C).</param>
        /// <param name="rh">Relative humidity (%).</param>
        /// <param name="pressure">Atmospheric pressure (Pa).</param>
        public static FloatAndState CalcSpecHum(FloatAndState t, FloatAndState rh, float pressure)
        {
            return Invalid(t, rh) ?? Valid(1000.0 * SpecHum(t.Value, rh.Value, pressure));
        }

        /// <summary>
        /// Specific enthalpy of moist air (kJ per kg of dry air): 1.006 · t + x · (2501 + 1.86 · t), x the mixing ratio in kg/kg.
        /// </summary>
        /// <param name="t">Temperature (°C).</param>
        /// <param name="rh">Relative humidity (%).</param>
        /// <param name="pressure">Atmospheric pressure (Pa).</param>
        public static FloatAndState CalcSpecEnth(FloatAndState t, FloatAndState rh, float pressure)
        {
            return Invalid(t, rh) ?? Valid((1.006 * t.Value) + (MixRatio(t.Value, rh.Value, pressure) * (2501.0 + (1.86 * t.Value))));
        }

        /// <summary>
        /// Humidex: t + 0.5555 · (e[hPa] - 10). The pressure does not enter it.
        /// </summary>
        /// <param name="t">Temperature (°C).</param>
        /// <param name="rh">Relative humidity (%).</param>
        /// <param name="pressure">Atmospheric pressure (Pa), not used.</param>
        public static FloatAndState CalcHumIndex(FloatAndState t, FloatAndState rh, float pressure)
        {
            return Invalid(t, rh) ?? Valid(t.Value + (0.5555 * (VapourPressure(t.Value, rh.Value) - 10.0)));
        }

        /// <summary>
        /// Relative humidity of a capacitive sensor corrected for temperature: RH = RHsensor / (1.0546 - 0.00216 · t).
        /// </summary>
        /// <param name="sensorRh">Relative humidity the sensor gives (%).</param>
        /// <param name="t">Temperature of the sensor (°C).</param>
        public static FloatAndState CalcRelHum(FloatAndState sensorRh, FloatAndState t)
        {
            return Invalid(sensorRh, t) ?? Valid(sensorRh.Value / (1.0546 - (0.00216 * t.Value)));
        }

        #endregion Humidity

        #region Temperature

        /// <summary>
        /// Temperature (°C) of an Ni1000 sensor (DIN 43760, 6180 ppm/K) from its resistance.
        /// </summary>
        /// <param name="resistance">Resistance (ohm).</param>
        public static FloatAndState CalcTemp_Ni(FloatAndState resistance)
        {
            if (resistance.State != FloatStateEnum.OK)
            {
                return resistance;
            }

            return Valid(Solve(resistance.Value / R0, NiA, t => 1.0 + (NiA * t) + (NiB * t * t) + (NiD * Math.Pow(t, 4)) + (NiF * Math.Pow(t, 6)),
                t => NiA + (2.0 * NiB * t) + (4.0 * NiD * Math.Pow(t, 3)) + (6.0 * NiF * Math.Pow(t, 5))));
        }

        /// <summary>
        /// Temperature (°C) of a Pt1000 sensor (IEC 60751) from its resistance.
        /// </summary>
        /// <param name="resistance">Resistance (ohm).</param>
        public static FloatAndState CalcTemp_Pt1000(FloatAndState resistance)
        {
            if (resistance.State != FloatStateEnum.OK)
            {
                return resistance;
            }

            return Valid(Solve(resistance.Value / R0, PtA, t => 1.0 + (PtA * t) + (PtB * t * t) + (t < 0 ? PtC * (t - 100.0) * t * t * t : 0.0),
                t => PtA + (2.0 * PtB * t) + (t < 0 ? PtC * ((4.0 * t * t * t) - (300.0 * t * t)) : 0.0)));
        }

        #endregion Temperature

        #region Private methods

        // The first input that is not a valid measurement, or null.
        private static FloatAndState Invalid(FloatAndState a, FloatAndState b)
        {
            return a.State != FloatStateEnum.OK ? a : (b.State != FloatStateEnum.OK ? b : null);
        }

        private static FloatAndState Valid(double value)
        {
            return new FloatAndStateCommon((float)value, FloatStateEnum.OK);
        }

        // Water vapour pressure in hPa.
        private static double VapourPressure(double t, double rh)
        {
            return rh / 100.0 * MagnusE0 * Math.Exp(MagnusA * t / (MagnusB + t));
        }

        // Mixing ratio in kg/kg, pressure in Pa.
        private static double MixRatio(double t, double rh, double pressure)
        {
            double e = 100.0 * VapourPressure(t, rh);
            return Epsilon * e / (pressure - e);
        }

        // Specific humidity in kg/kg, pressure in Pa.
        private static double SpecHum(double t, double rh, double pressure)
        {
            double e = 100.0 * VapourPressure(t, rh);
            return Epsilon * e / (pressure - ((1.0 - Epsilon) * e));
        }

        private static double DewPoint(double t, double rh, double a, double b)
        {
            double gamma = Math.Log(rh / 100.0) + (a * t / (b + t));
            return b * gamma / (a - gamma);
        }

        // Temperature whose resistance ratio R/R0 is the given one, by Newton's method from the linear estimate.
        private static double Solve(double ratio, double alpha, Func<double, double> ratioAt, Func<double, double> slopeAt)
        {
            double t = (ratio - 1.0) / alpha;
            for (int i = 0; i < 20; i++)
            {
                t -= (ratioAt(t) - ratio) / slopeAt(t);
            }

            return t;
        }

        #endregion Private methods
    }
}

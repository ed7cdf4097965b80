using System;

namespace Melvitia.Quantities
{
    /// <summary>
    /// Mean kinetic temperature of a series of temperatures, updated with each pushed value:
    /// MKT = (ΔH / R) / -ln(mean(exp(-ΔH / (R·T)))).
    /// </summary>
    public class RunningMKT
    {
        #region Constants

        /// <summary>
        /// Gas constant in kJ/(mol·K).
        /// </summary>
        private const double GasConstant = 0.0083144;

        #endregion Constants

        #region Variables

        private double deltaH;

        private int count;

        // Running mean of exp(-ΔH / (R·T)).
        private double meanFactor;

        #endregion Variables

        #region Properties

        /// <summary>
        /// Gets or sets the activation energy ΔH in kJ/mol. Set it before pushing values.
        /// </summary>
        public double DeltaH
        {
            get { return deltaH; }
            set { deltaH = value; }
        }

        /// <summary>
        /// Gets the count of pushed values.
        /// </summary>
        public int Count
        {
            get { return count; }
        }

        /// <summary>
        /// Gets the mean kinetic temperature in kelvins (NaN when no value was pushed).
        /// </summary>
        public double Value
        {
            get { return count > 0 ? (deltaH / GasConstant) / -Math.Log(meanFactor) : double.NaN; }
        }

        #endregion Properties

        #region Public methods

        /// <summary>
        /// Adds a temperature to the series.
        /// </summary>
        /// <param name="kelvin">Temperature in kelvins.</param>
        public void Push(float kelvin)
        {
            count++;
            meanFactor += (Math.Exp(-deltaH / (GasConstant * kelvin)) - meanFactor) / count;
        }

        #endregion Public methods
    }
}

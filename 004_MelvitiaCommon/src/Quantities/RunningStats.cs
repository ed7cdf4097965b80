using System;

namespace Melvitia.Quantities
{
    /// <summary>
    /// Mean and standard deviation of a series of values, updated with each pushed value (Welford's method).
    /// </summary>
    public class RunningStats
    {
        #region Variables

        private int count;

        private double mean;

        // Sum of squared differences from the mean.
        private double sumSquares;

        #endregion Variables

        #region Properties

        /// <summary>
        /// Gets the count of pushed values.
        /// </summary>
        public int Count
        {
            get { return count; }
        }

        /// <summary>
        /// Gets the mean of the pushed values (0 when none).
        /// </summary>
        public float Mean
        {
            get { return (float)mean; }
        }

        /// <summary>
        /// Gets the standard deviation of the pushed values, taken over the whole series
        /// (divided by the count, as the record statistics view computes it); 0 when none.
        /// </summary>
        public float StandardDeviation
        {
            get { return count > 0 ? (float)Math.Sqrt(sumSquares / count) : 0f; }
        }

        #endregion Properties

        #region Public methods

        /// <summary>
        /// Adds a value to the series.
        /// </summary>
        /// <param name="value">New value.</param>
        public void Push(float value)
        {
            count++;
            double delta = value - mean;
            mean += delta / count;
            sumSquares += delta * (value - mean);
        }

        #endregion Public methods
    }
}

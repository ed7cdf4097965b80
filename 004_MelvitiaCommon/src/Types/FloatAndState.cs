using System;
using System.Globalization;
using Melvitia.Utils.ConvertUtils;

namespace Melvitia.Types
{
    /// <summary>
    /// Measured value with its state. When the state is an error, the value holds the device's error code.
    /// </summary>
    public abstract class FloatAndState : IFormattable
    {
        #region Properties

        /// <summary>
        /// Gets the value (the error code when <see cref="State"/> is an error).
        /// </summary>
        public abstract float Value { get; }

        /// <summary>
        /// Gets the state of the value.
        /// </summary>
        public abstract FloatStateEnum State { get; }

        #endregion Properties

        #region Public methods

        /// <summary>
        /// Returns the value, or "Err" and the error code when the state is an error.
        /// </summary>
        public override string ToString()
        {
            return ToString(null, null);
        }

        /// <summary>
        /// Returns the value in the given numeric format, or "Err" and the error code when the state is an error.
        /// </summary>
        /// <param name="format">Numeric format of <see cref="float"/>, e.g. "0.00" or "N2".</param>
        public string ToString(string format)
        {
            return ToString(format, null);
        }

        /// <summary>
        /// Returns the value in the given numeric format and culture, or "Err" and the error code when the state is an error.
        /// </summary>
        /// <param name="format">Numeric format of <see cref="float"/>.</param>
        /// <param name="formatProvider">Culture or number format.</param>
        public string ToString(string format, IFormatProvider formatProvider)
        {
            if (State == FloatStateEnum.OK)
            {
                return Value.ToString(format, formatProvider);
            }

            return "Err " + ((int)Value).ToString(CultureInfo.InvariantCulture);
        }

        #endregion Public methods
    }
}

namespace Melvitia.Utils.ConvertUtils
{
    /// <summary>
    /// Number helpers.
    /// </summary>
    public static class Numerics
    {
        #region Public methods

        /// <summary>
        /// Gets one bit of a 16-bit word.
        /// </summary>
        /// <param name="value">The word.</param>
        /// <param name="bit">Bit number, 0 (least significant) to 15.</param>
        /// <returns>True when the bit is 1.</returns>
        public static bool GetBit(this ushort value, int bit)
        {
            return ((value >> bit) & 1) == 1;
        }

        /// <summary>
        /// Numeric format showing a given count of decimals, e.g. 2 gives "0.00" and 0 gives "0".
        /// </summary>
        /// <param name="decimals">Count of decimals.</param>
        /// <returns>Format string for <see cref="float.ToString(string)"/>.</returns>
        public static string GetDecimalsAsString(int decimals)
        {
            return decimals > 0 ? "0." + new string('0', decimals) : "0";
        }

        #endregion Public methods
    }
}

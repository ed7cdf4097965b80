using System.Collections.Generic;

namespace Melvitia.Types.ErrorCodes
{
    /// <summary>
    /// Error codes a ULogger writes in place of a channel value.
    /// </summary>
    public static class ULoggerChannelErrorCodes
    {
        /// <summary>
        /// Description of each error code.
        /// </summary>
        public static readonly Dictionary<int, string> DEV_ERR_CODE = new Dictionary<int, string>
        {
            { 1, "Value over range" },
            { 2, "Value under range" },
            { 3, "Sensor not connected" },
            { 4, "Sensor error" },
            { 21, "Input of the computed value not available" }
        };
    }
}

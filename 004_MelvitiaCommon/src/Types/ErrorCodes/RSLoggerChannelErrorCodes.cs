using System.Collections.Generic;

namespace Melvitia.Types.ErrorCodes
{
    /// <summary>
    /// Error codes an RSLogger channel value carries in place of the value. The display computes
    /// the RSLogger channel values itself from the raw ADC data, so these are the codes of that computation.
    /// </summary>
    public static class RSLoggerChannelErrorCodes
    {
        /// <summary>
        /// Description of each error code.
        /// </summary>
        public static readonly Dictionary<int, string> DEV_ERR_CODE = new Dictionary<int, string>
        {
            { 2, "Value not computed" },
            { 3, "ADC value out of range" },
            { 4, "ADC value out of range (32 bit)" },
            { 7, "Temperature for the computed value not available" },
            { 8, "Humidity for the computed value not available" },
            { 9, "Channel 2 not configured" },
            { 10, "Dry bulb temperature not available" },
            { 11, "Dew point not available" },
            { 12, "Temperature T1 not available" },
            { 13, "Temperature T2 not available" },
            { 14, "Input type not supported" },
            { 15, "Counter value not available" },
            { 16, "First counter value, difference not available yet" },
            { 17, "Value under range" }
        };
    }
}

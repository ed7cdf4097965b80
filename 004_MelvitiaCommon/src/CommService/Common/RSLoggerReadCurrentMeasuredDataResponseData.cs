using System.Collections.Generic;
using Melvitia.Types;

namespace Melvitia.CommService.Common
{
    /// <summary>
    /// Slot of the RSLogger's minima and maxima; the names give the channel each variant keeps in the slot.
    /// </summary>
    public enum RSLoggerChannelsEnum
    {
        /// <summary>Channel 1.</summary>
        Rtd1or5or2_1,

        /// <summary>Channel 2.</summary>
        Rtd2or6or2_2,

        /// <summary>Channel 3.</summary>
        Rtd3or7or2_4,

        /// <summary>Channel 4.</summary>
        Rtd4or8,

        /// <summary>Channel 5.</summary>
        AnlgIn_1or2,

        /// <summary>Channel 6.</summary>
        AnlgIn_3or4
    }

    /// <summary>
    /// Current measured data an RSLogger returned: the raw ADC data, which the display turns into
    /// values, and the minima and maxima the logger keeps.
    /// </summary>
    public class RSLoggerReadCurrentMeasuredDataResponseData : IReadCurrentMeasuredResponseData
    {
        #region Variables

        private readonly byte[] adc;

        private readonly Dictionary<RSLoggerChannelsEnum, FloatAndState> mins;

        private readonly Dictionary<RSLoggerChannelsEnum, FloatAndState> maxs;

        #endregion Variables

        #region Constructors

        /// <summary>
        /// Creates the response.
        /// </summary>
        /// <param name="adc">ADC data: two bytes (most significant first) per channel 1 to 4; a counter
        /// reads bytes 4-5 (low word) and 6-7 (high word).</param>
        /// <param name="mins">Minima of the six slots, in the order of <see cref="RSLoggerChannelsEnum"/>.</param>
        /// <param name="maxs">Maxima of the six slots, in the order of <see cref="RSLoggerChannelsEnum"/>.</param>
        public RSLoggerReadCurrentMeasuredDataResponseData(byte[] adc, FloatAndState[] mins, FloatAndState[] maxs)
        {
            this.adc = adc;
            this.mins = new Dictionary<RSLoggerChannelsEnum, FloatAndState>();
            this.maxs = new Dictionary<RSLoggerChannelsEnum, FloatAndState>();
            for (int i = 0; i < mins.Length; i++)
            {
                this.mins[(RSLoggerChannelsEnum)i] = mins[i];
                this.maxs[(RSLoggerChannelsEnum)i] = maxs[i];
            }
        }

        #endregion Constructors

        #region Properties

        /// <summary>Gets the raw ADC data.</summary>
        public byte[] Adc
        {
            get { return adc; }
        }

        /// <summary>Gets the minima (not set: over 1e7).</summary>
        public Dictionary<RSLoggerChannelsEnum, FloatAndState> Mins
        {
            get { return mins; }
        }

        /// <summary>Gets the maxima (not set: under -1e7).</summary>
        public Dictionary<RSLoggerChannelsEnum, FloatAndState> Maxs
        {
            get { return maxs; }
        }

        #endregion Properties
    }
}

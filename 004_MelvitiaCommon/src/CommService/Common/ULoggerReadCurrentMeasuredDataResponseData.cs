using Melvitia.Types;

namespace Melvitia.CommService.Common
{
    /// <summary>
    /// Current measured data a ULogger returned for its 8 channels. Times are 4 bytes in the form of
    /// <see cref="Utils.ConvertUtils.DateTimeUtils.BytesToDateTime"/>.
    /// </summary>
    public class ULoggerReadCurrentMeasuredDataResponseData : IReadCurrentMeasuredResponseData
    {
        #region Variables

        private readonly FloatAndState[] values;

        private readonly FloatAndState[] mins;

        private readonly FloatAndState[] maxs;

        private readonly byte alarm1;

        private readonly byte alarm2;

        private readonly byte[] aTime;

        private readonly ushort aState;

        private readonly byte battP;

        private readonly byte memOccP;

        private readonly byte[][] clrTimes;

        private readonly byte[][] minTimes;

        private readonly byte[][] maxTimes;

        #endregion Variables

        #region Constructors

        /// <summary>
        /// Creates the response.
        /// </summary>
        /// <param name="values">Actual values of channels 1 to 8 (index 0 is channel 1).</param>
        /// <param name="mins">Minima of channels 1 to 8.</param>
        /// <param name="maxs">Maxima of channels 1 to 8.</param>
        /// <param name="alarm1">Alarm condition 1 of each channel: bit 0 is channel 1.</param>
        /// <param name="alarm2">Alarm condition 2 of each channel: bit 0 is channel 1.</param>
        /// <param name="aTime">Device time (4 bytes).</param>
        /// <param name="aState">State word (bit 4 acoustic alarm, 5 alarm output, 7 logging, 8 RTC battery low,
        /// 9 battery low, 10 no external power, 11 measuring error, 12 not configured, 13 memory over 95 %, 15 LED signaling).</param>
        /// <param name="battP">Battery capacity in percent.</param>
        /// <param name="memOccP">Memory occupation in percent.</param>
        /// <param name="clrTimes">Time of the last min/max reset of channels 1 to 8, or null for the basic variant.</param>
        /// <param name="minTimes">Time of the minimum of channels 1 to 8, or null for the basic variant.</param>
        /// <param name="maxTimes">Time of the maximum of channels 1 to 8, or null for the basic variant.</param>
        public ULoggerReadCurrentMeasuredDataResponseData(FloatAndState[] values, FloatAndState[] mins, FloatAndState[] maxs,
            byte alarm1, byte alarm2, byte[] aTime, ushort aState, byte battP, byte memOccP,
            byte[][] clrTimes, byte[][] minTimes, byte[][] maxTimes)
        {
            this.values = values;
            this.mins = mins;
            this.maxs = maxs;
            this.alarm1 = alarm1;
            this.alarm2 = alarm2;
            this.aTime = aTime;
            this.aState = aState;
            this.battP = battP;
            this.memOccP = memOccP;
            this.clrTimes = clrTimes;
            this.minTimes = minTimes;
            this.maxTimes = maxTimes;
        }

        #endregion Constructors

        #region Properties

        /// <summary>Gets the actual values of channels 1 to 8.</summary>
        public FloatAndState[] Values
        {
            get { return values; }
        }

        /// <summary>Gets the minima of channels 1 to 8.</summary>
        public FloatAndState[] Mins
        {
            get { return mins; }
        }

        /// <summary>Gets the maxima of channels 1 to 8.</summary>
        public FloatAndState[] Maxs
        {
            get { return maxs; }
        }

        /// <summary>Gets the alarm condition 1 mask (bit 0 is channel 1).</summary>
        public byte Alarm1
        {
            get { return alarm1; }
        }

        /// <summary>Gets the alarm condition 2 mask (bit 0 is channel 1).</summary>
        public byte Alarm2
        {
            get { return alarm2; }
        }

        /// <summary>Gets the device time (4 bytes).</summary>
        public byte[] ATime
        {
            get { return aTime; }
        }

        /// <summary>Gets the state word.</summary>
        public ushort AState
        {
            get { return aState; }
        }

        /// <summary>Gets the battery capacity in percent.</summary>
        public byte BattP
        {
            get { return battP; }
        }

        /// <summary>Gets the memory occupation in percent.</summary>
        public byte MemOccP
        {
            get { return memOccP; }
        }

        /// <summary>Gets whether the response comes from the basic variant, which sends no min/max times.</summary>
        public bool IsBasicVariantOnly
        {
            get { return clrTimes == null; }
        }

        /// <summary>Gets the min/max reset time of channels 1 to 8 (4 bytes each).</summary>
        public byte[][] ClrTimes
        {
            get { return clrTimes; }
        }

        /// <summary>Gets the time of the minimum of channels 1 to 8 (4 bytes each).</summary>
        public byte[][] MinTimes
        {
            get { return minTimes; }
        }

        /// <summary>Gets the time of the maximum of channels 1 to 8 (4 bytes each).</summary>
        public byte[][] MaxTimes
        {
            get { return maxTimes; }
        }

        #endregion Properties
    }
}

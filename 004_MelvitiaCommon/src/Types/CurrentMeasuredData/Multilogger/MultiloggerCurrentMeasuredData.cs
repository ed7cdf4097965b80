namespace Melvitia.Types.CurrentMeasuredData.Multilogger
{
    /// <summary>
    /// Current measured data of a Multilogger as the communication service reads it: the values,
    /// minima and maxima of its 16 channels, the alarm masks, the device time and the state words.
    /// </summary>
    public class MultiloggerCurrentMeasuredData
    {
        #region Variables

        private readonly FloatAndState[] values;

        private readonly FloatAndState[] mins;

        private readonly FloatAndState[] maxs;

        private readonly ushort alarm1;

        private readonly ushort alarm2;

        private readonly byte[] time;

        private readonly ushort state;

        private readonly byte memoryState;

        #endregion Variables

        #region Constructors

        /// <summary>
        /// Creates the data of one reading.
        /// </summary>
        /// <param name="values">Actual values of channels 1 to 16 (index 0 is channel 1).</param>
        /// <param name="mins">Minima of channels 1 to 16.</param>
        /// <param name="maxs">Maxima of channels 1 to 16.</param>
        /// <param name="alarm1">Alarm condition 1 of each channel: bit 0 is channel 1.</param>
        /// <param name="alarm2">Alarm condition 2 of each channel: bit 0 is channel 1.</param>
        /// <param name="time">Device time, 4 bytes in the form of <see cref="Utils.ConvertUtils.DateTimeUtils.BytesToDateTime"/>.</param>
        /// <param name="state">Device state word (bit 7 logging, 8 RTC battery low, 9 no external power,
        /// 10 selftest error, 11 measuring error, 12 not configured, 13 memory over 95 %, 14 alarm output, 15 acoustic alarm).</param>
        /// <param name="memoryState">Memory occupation in percent.</param>
        public MultiloggerCurrentMeasuredData(FloatAndState[] values, FloatAndState[] mins, FloatAndState[] maxs,
            ushort alarm1, ushort alarm2, byte[] time, ushort state, byte memoryState)
        {
            this.values = values;
            this.mins = mins;
            this.maxs = maxs;
            this.alarm1 = alarm1;
            this.alarm2 = alarm2;
            this.time = time;
            this.state = state;
            this.memoryState = memoryState;
        }

        #endregion Constructors

        #region Properties

        /// <summary>Gets the actual values of channels 1 to 16.</summary>
        public FloatAndState[] Values
        {
            get { return values; }
        }

        /// <summary>Gets the minima of channels 1 to 16.</summary>
        public FloatAndState[] Mins
        {
            get { return mins; }
        }

        /// <summary>Gets the maxima of channels 1 to 16.</summary>
        public FloatAndState[] Maxs
        {
            get { return maxs; }
        }

        /// <summary>Gets the alarm condition 1 mask (bit 0 is channel 1).</summary>
        public ushort Alarm1
        {
            get { return alarm1; }
        }

        /// <summary>Gets the alarm condition 2 mask (bit 0 is channel 1).</summary>
        public ushort Alarm2
        {
            get { return alarm2; }
        }

        /// <summary>Gets the device time (4 bytes).</summary>
        public byte[] Time
        {
            get { return time; }
        }

        /// <summary>Gets the device state word.</summary>
        public ushort State
        {
            get { return state; }
        }

        /// <summary>Gets the memory occupation in percent.</summary>
        public byte MemoryState
        {
            get { return memoryState; }
        }

        #endregion Properties
    }
}

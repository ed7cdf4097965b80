using System;
using Melvitia.Types;

namespace Melvitia.CommService.Common.OperationThreads
{
    /// <summary>
    /// Current data of one channel, decoded from the device's readings.
    /// </summary>
    public class ChannelCurrentMeasuredDataDecoded
    {
        #region Variables

        private readonly int number;

        private FloatAndState actual;

        private FloatAndState min;

        private FloatAndState max;

        private DateTime valueTime;

        private DateTime valuePCTime;

        private bool isOldValue;

        private bool isAlarm;

        #endregion Variables

        #region Constructors

        /// <summary>
        /// Creates the data of a channel, without values yet.
        /// </summary>
        /// <param name="number">Channel number.</param>
        public ChannelCurrentMeasuredDataDecoded(int number)
        {
            this.number = number;
        }

        #endregion Constructors

        #region Properties

        /// <summary>Gets the channel number.</summary>
        public int Number
        {
            get { return number; }
        }

        /// <summary>Gets or sets the actual value (null until the first reading).</summary>
        public FloatAndState Actual
        {
            get { return actual; }
            set { actual = value; }
        }

        /// <summary>Gets or sets the minimum since the last reset.</summary>
        public FloatAndState Min
        {
            get { return min; }
            set { min = value; }
        }

        /// <summary>Gets or sets the maximum since the last reset.</summary>
        public FloatAndState Max
        {
            get { return max; }
            set { max = value; }
        }

        /// <summary>Gets or sets the time of the value (device time).</summary>
        public DateTime ValueTime
        {
            get { return valueTime; }
            set { valueTime = value; }
        }

        /// <summary>Gets or sets the PC time when the value was read.</summary>
        public DateTime ValuePCTime
        {
            get { return valuePCTime; }
            set { valuePCTime = value; }
        }

        /// <summary>Gets or sets whether the value is too old to be shown (the readings stopped).</summary>
        public bool IsOldValue
        {
            get { return isOldValue; }
            set { isOldValue = value; }
        }

        /// <summary>Gets or sets whether the channel is in alarm.</summary>
        public bool IsAlarm
        {
            get { return isAlarm; }
            set { isAlarm = value; }
        }

        #endregion Properties
    }
}

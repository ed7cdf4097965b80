using System;
using System.Collections.Generic;
using System.Linq;
using Melvitia.Types;

namespace Melvitia.CommService.Common.OperationThreads
{
    /// <summary>
    /// Current data of a device's channels, decoded from its readings.
    /// </summary>
    public abstract class DeviceCurrentMeasuredDataDecoded
    {
        #region Variables

        private readonly List<ChannelCurrentMeasuredDataDecoded> channels = new List<ChannelCurrentMeasuredDataDecoded>();

        #endregion Variables

        #region Properties

        /// <summary>Gets the channels.</summary>
        public List<ChannelCurrentMeasuredDataDecoded> Channels
        {
            get { return channels; }
        }

        #endregion Properties

        #region Public methods

        /// <summary>
        /// Finds a channel by its number.
        /// </summary>
        /// <param name="number">Channel number.</param>
        /// <returns>The channel, or null.</returns>
        public ChannelCurrentMeasuredDataDecoded GetChannelByNumber(int number)
        {
            return channels.FirstOrDefault(ch => ch.Number == number);
        }

        #endregion Public methods

        #region Protected methods

        /// <summary>
        /// Stores one reading of a channel.
        /// </summary>
        protected static void SetValues(ChannelCurrentMeasuredDataDecoded channel, FloatAndState actual, FloatAndState min, FloatAndState max,
            bool isAlarm, DateTime valueTime, DateTime valuePCTime)
        {
            channel.Actual = actual;
            channel.Min = min;
            channel.Max = max;
            channel.IsAlarm = isAlarm;
            channel.ValueTime = valueTime;
            channel.ValuePCTime = valuePCTime;
        }

        #endregion Protected methods
    }
}

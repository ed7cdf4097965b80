using System;
using Melvitia.Utils.ConvertUtils;

namespace Melvitia.CommService.Common.OperationThreads.ULogger
{
    /// <summary>
    /// Current data of a ULogger: channels 1 to 8 come from the device, channels 9 to 13 hold the
    /// humidity quantities the display computes.
    /// </summary>
    public class ULoggerCurrentMeasuredDataDecoded : DeviceCurrentMeasuredDataDecoded
    {
        #region Constants

        private const int MeasuredChannels = 8;

        private const int AllChannels = 13;

        #endregion Constants

        #region Constructors

        /// <summary>
        /// Creates channels 1 to 13 without values.
        /// </summary>
        public ULoggerCurrentMeasuredDataDecoded()
        {
            for (int number = 1; number <= AllChannels; number++)
            {
                Channels.Add(new ULoggerChannelCurrentMeasuredDataDecoded(number));
            }
        }

        #endregion Constructors

        #region Public methods

        /// <summary>
        /// Stores a reading in channels 1 to 8: values, minima, maxima, alarm conditions and the device time.
        /// </summary>
        /// <param name="data">The reading.</param>
        /// <param name="valuePCTime">PC time of the reading.</param>
        public void ComputeValues(ULoggerReadCurrentMeasuredDataResponseData data, DateTime valuePCTime)
        {
            DateTime deviceTime = DateTimeUtils.BytesToDateTime(data.ATime, 0);
            for (int i = 0; i < MeasuredChannels; i++)
            {
                ULoggerChannelCurrentMeasuredDataDecoded channel = (ULoggerChannelCurrentMeasuredDataDecoded)Channels[i];
                channel.Alarm1 = ((ushort)data.Alarm1).GetBit(i);
                channel.Alarm2 = ((ushort)data.Alarm2).GetBit(i);
                SetValues(channel, data.Values[i], data.Mins[i], data.Maxs[i], channel.Alarm1 || channel.Alarm2, deviceTime, valuePCTime);
            }
        }

        #endregion Public methods
    }
}

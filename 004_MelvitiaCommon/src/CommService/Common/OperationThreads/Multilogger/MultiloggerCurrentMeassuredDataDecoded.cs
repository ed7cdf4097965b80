using System;
using Melvitia.Types.CurrentMeasuredData.Multilogger;
using Melvitia.Utils.ConvertUtils;

namespace Melvitia.CommService.Common.OperationThreads.Multilogger
{
    /// <summary>
    /// Current data of a Multilogger: its 16 channels, the device time and the state words.
    /// </summary>
    public class MultiloggerCurrentMeassuredDataDecoded : DeviceCurrentMeasuredDataDecoded
    {
        #region Constants

        private const int AllChannels = 16;

        #endregion Constants

        #region Variables

        private DateTime deviceTime;

        private ushort deviceState;

        private byte memoryState;

        private ushort alarm1;

        private ushort alarm2;

        #endregion Variables

        #region Constructors

        /// <summary>
        /// Creates channels 1 to 16 without values.
        /// </summary>
        public MultiloggerCurrentMeassuredDataDecoded()
        {
            for (int number = 1; number <= AllChannels; number++)
            {
                Channels.Add(new MultiloggerChannelCurrentMeassuredDataDecoded(number));
            }
        }

        #endregion Constructors

        #region Properties

        /// <summary>Gets the device time of the last reading.</summary>
        public DateTime DeviceTime
        {
            get { return deviceTime; }
        }

        /// <summary>Gets the device state word of the last reading.</summary>
        public ushort DeviceState
        {
            get { return deviceState; }
        }

        /// <summary>Gets the memory occupation in percent.</summary>
        public byte MemoryState
        {
            get { return memoryState; }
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

        #endregion Properties

        #region Public methods

        /// <summary>
        /// Stores a reading: the device time and state, and the values, minima, maxima and alarm conditions of the 16 channels.
        /// </summary>
        /// <param name="data">The reading.</param>
        /// <param name="valuePCTime">PC time of the reading.</param>
        public void ComputeValues(MultiloggerCurrentMeasuredData data, DateTime valuePCTime)
        {
            deviceTime = DateTimeUtils.BytesToDateTime(data.Time, 0);
            deviceState = data.State;
            memoryState = data.MemoryState;
            alarm1 = data.Alarm1;
            alarm2 = data.Alarm2;
            for (int i = 0; i < AllChannels; i++)
            {
                MultiloggerChannelCurrentMeassuredDataDecoded channel = (MultiloggerChannelCurrentMeassuredDataDecoded)Channels[i];
                channel.Alarm1 = alarm1.GetBit(i);
                channel.Alarm2 = alarm2.GetBit(i);
                SetValues(channel, data.Values[i], data.Mins[i], data.Maxs[i], channel.Alarm1 || channel.Alarm2, deviceTime, valuePCTime);
            }
        }

        #endregion Public methods
    }
}

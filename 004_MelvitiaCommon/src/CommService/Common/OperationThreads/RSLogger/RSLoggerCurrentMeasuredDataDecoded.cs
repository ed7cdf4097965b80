namespace Melvitia.CommService.Common.OperationThreads.RSLogger
{
    /// <summary>
    /// Current data of an RSLogger: channels 1 to 6 measure, channels 6 to 10 may hold the humidity
    /// quantities the display computes.
    /// </summary>
    public class RSLoggerCurrentMeasuredDataDecoded : DeviceCurrentMeasuredDataDecoded
    {
        #region Constants

        private const int AllChannels = 10;

        #endregion Constants

        #region Constructors

        /// <summary>
        /// Creates channels 1 to 10 without values.
        /// </summary>
        public RSLoggerCurrentMeasuredDataDecoded()
        {
            for (int number = 1; number <= AllChannels; number++)
            {
                Channels.Add(new RSLoggerChannelCurrentMeasuredDataDecoded(number));
            }
        }

        #endregion Constructors
    }
}

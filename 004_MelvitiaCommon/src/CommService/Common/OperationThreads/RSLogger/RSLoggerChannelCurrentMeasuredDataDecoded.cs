namespace Melvitia.CommService.Common.OperationThreads.RSLogger
{
    /// <summary>
    /// Current data of one RSLogger channel; the channel's view model computes it from the raw ADC data.
    /// </summary>
    public class RSLoggerChannelCurrentMeasuredDataDecoded : ChannelCurrentMeasuredDataDecoded
    {
        #region Constructors

        /// <summary>
        /// Creates the data of a channel.
        /// </summary>
        /// <param name="number">Channel number.</param>
        public RSLoggerChannelCurrentMeasuredDataDecoded(int number)
            : base(number)
        {
        }

        #endregion Constructors
    }
}

namespace Melvitia.CommService.Common.OperationThreads.ULogger
{
    /// <summary>
    /// Current data of one ULogger channel with its two alarm conditions.
    /// </summary>
    public class ULoggerChannelCurrentMeasuredDataDecoded : ChannelCurrentMeasuredDataDecoded
    {
        #region Variables

        private bool alarm1;

        private bool alarm2;

        #endregion Variables

        #region Constructors

        /// <summary>
        /// Creates the data of a channel.
        /// </summary>
        /// <param name="number">Channel number.</param>
        public ULoggerChannelCurrentMeasuredDataDecoded(int number)
            : base(number)
        {
        }

        #endregion Constructors

        #region Properties

        /// <summary>Gets or sets alarm condition 1 (acoustic alarm).</summary>
        public bool Alarm1
        {
            get { return alarm1; }
            set { alarm1 = value; }
        }

        /// <summary>Gets or sets alarm condition 2 (alarm output).</summary>
        public bool Alarm2
        {
            get { return alarm2; }
            set { alarm2 = value; }
        }

        #endregion Properties
    }
}

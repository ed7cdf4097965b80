using Melvitia.Types.CurrentMeasuredData.Multilogger;

namespace Melvitia.CommService.Common
{
    /// <summary>
    /// Current measured data a Multilogger returned.
    /// </summary>
    public class MultiloggerReadCurrentMeasuredDataResponseData : IReadCurrentMeasuredResponseData
    {
        #region Variables

        /// <summary>
        /// The data read.
        /// </summary>
        public readonly MultiloggerCurrentMeasuredData data;

        #endregion Variables

        #region Constructors

        /// <summary>
        /// Creates the response.
        /// </summary>
        /// <param name="data">The data read.</param>
        public MultiloggerReadCurrentMeasuredDataResponseData(MultiloggerCurrentMeasuredData data)
        {
            this.data = data;
        }

        #endregion Constructors
    }
}

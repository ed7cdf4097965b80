using System;
using Melvitia.Record.RecordDataTypes.DataGridModels;

namespace Melvitia.RecordCodecs
{
    /// <summary>
    /// A decoded record: its information and its data grid (the device header and the rows).
    /// </summary>
    public class RecordData
    {
        #region Constructors

        /// <summary>
        /// Creates a decoded record.
        /// </summary>
        /// <param name="recordInfo">Information about the record.</param>
        /// <param name="commonModel">Data grid of the record: the device header and one row per time stamp.</param>
        public RecordData(RecordInfo recordInfo, CommonModel commonModel)
        {
            RecordInfo = recordInfo;
            CommonModel = commonModel;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets the information about the record.
        /// </summary>
        public RecordInfo RecordInfo { get; }

        /// <summary>
        /// Gets the data grid of the record: the device header and the rows.
        /// </summary>
        public CommonModel CommonModel { get; }

        /// <summary>
        /// Gets the earliest time stamp of the record.
        /// </summary>
        public DateTime MinDateTime
        {
            get { return CommonModel.MinDateTime; }
        }

        /// <summary>
        /// Gets the latest time stamp of the record.
        /// </summary>
        public DateTime MaxDateTime
        {
            get { return CommonModel.MaxDateTime; }
        }

        #endregion Properties
    }
}

using System;
using System.Collections.Generic;
using Melvitia.Record.RecordDataTypes.DataGridModels.Columns;
using Melvitia.Record.RecordDataTypes.DataGridModels.Samples;

namespace Melvitia.Record.RecordDataTypes.DataGridModels
{
    /// <summary>
    /// Record data as a grid: the header with the columns and one row of cells per time stamp.
    /// </summary>
    public class CommonModel
    {
        #region Variables

        private readonly DateTime minDateTime;

        private readonly DateTime maxDateTime;

        #endregion Variables

        #region Constructors

        /// <summary>
        /// Creates record data.
        /// </summary>
        /// <param name="header">Header with the columns.</param>
        /// <param name="data">Rows; cell i of a row belongs to column i of the header (null when the row has no value there).
        /// The <see cref="DateTimeColumn"/> holds a <see cref="DateTimeCell"/> in every row; it is column 0.</param>
        public CommonModel(Header header, List<object[]> data)
        {
            Header = header;
            Data = data;

            int dateIndex = header.Device.Columns.FindIndex(x => x is DateTimeColumn);
            minDateTime = DateTime.MaxValue;
            maxDateTime = DateTime.MinValue;
            foreach (object[] row in data)
            {
                DateTimeCell cell = dateIndex >= 0 && dateIndex < row.Length ? row[dateIndex] as DateTimeCell : null;
                if (cell != null)
                {
                    if (cell.DateTime < minDateTime)
                    {
                        minDateTime = cell.DateTime;
                    }

                    if (cell.DateTime > maxDateTime)
                    {
                        maxDateTime = cell.DateTime;
                    }
                }
            }

            if (minDateTime > maxDateTime)
            {
                minDateTime = maxDateTime = DateTime.MinValue;
            }
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets the header with the columns.
        /// </summary>
        public Header Header { get; }

        /// <summary>
        /// Gets the rows of cells.
        /// </summary>
        public List<object[]> Data { get; }

        /// <summary>
        /// Gets the earliest time stamp of the rows (<see cref="DateTime.MinValue"/> when there is none).
        /// </summary>
        public DateTime MinDateTime
        {
            get { return minDateTime; }
        }

        /// <summary>
        /// Gets the latest time stamp of the rows (<see cref="DateTime.MinValue"/> when there is none).
        /// </summary>
        public DateTime MaxDateTime
        {
            get { return maxDateTime; }
        }

        /// <summary>
        /// Gets the count of columns.
        /// </summary>
        public int CountColumns
        {
            get { return Header.CountColumns; }
        }

        /// <summary>
        /// Gets the count of rows.
        /// </summary>
        public int CountRows
        {
            get { return Data.Count; }
        }

        #endregion Properties
    }
}

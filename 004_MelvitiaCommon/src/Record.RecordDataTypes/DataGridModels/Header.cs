namespace Melvitia.Record.RecordDataTypes.DataGridModels
{
    /// <summary>
    /// Header of record data: the device and its columns.
    /// </summary>
    public class Header
    {
        /// <summary>
        /// Creates a header.
        /// </summary>
        /// <param name="device">Device that made the record.</param>
        public Header(Device device)
        {
            Device = device;
        }

        /// <summary>
        /// Gets the device that made the record.
        /// </summary>
        public Device Device { get; }

        /// <summary>
        /// Gets the count of columns.
        /// </summary>
        public int CountColumns
        {
            get { return Device.Columns.Count; }
        }
    }
}

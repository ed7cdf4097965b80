using System.Collections.Generic;
using Melvitia.Record.RecordDataTypes.DataGridModels.Columns;

namespace Melvitia.Record.RecordDataTypes.DataGridModels
{
    /// <summary>
    /// Device that made the record, with the columns of its data.
    /// </summary>
    public class Device
    {
        /// <summary>
        /// Creates a device.
        /// </summary>
        /// <param name="serialNumber">Serial number.</param>
        /// <param name="modelName">Name of the model.</param>
        /// <param name="description">User description of the device.</param>
        /// <param name="columns">Columns of the data, in the order of the cells of each row.</param>
        public Device(uint serialNumber, string modelName, string description, List<ColumnDataGrid> columns)
        {
            SerialNumber = serialNumber;
            ModelName = modelName;
            Description = description;
            Columns = columns;
        }

        /// <summary>
        /// Gets the serial number.
        /// </summary>
        public uint SerialNumber { get; }

        /// <summary>
        /// Gets the name of the model.
        /// </summary>
        public string ModelName { get; }

        /// <summary>
        /// Gets the user description of the device.
        /// </summary>
        public string Description { get; }

        /// <summary>
        /// Gets the columns of the data; cell i of each row belongs to column i.
        /// </summary>
        public List<ColumnDataGrid> Columns { get; }
    }
}

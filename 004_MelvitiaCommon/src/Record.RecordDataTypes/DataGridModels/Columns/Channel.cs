namespace Melvitia.Record.RecordDataTypes.DataGridModels.Columns
{
    /// <summary>
    /// Column of one device channel.
    /// </summary>
    public abstract class Channel : ColumnDataGrid
    {
        #region Constructors

        /// <summary>
        /// Creates a channel column.
        /// </summary>
        /// <param name="propertyNameColumn">Unique name of the column.</param>
        /// <param name="physicalNumber">Number of the channel on the device.</param>
        /// <param name="description">User description of the channel.</param>
        protected Channel(string propertyNameColumn, int physicalNumber, string description)
            : base(propertyNameColumn)
        {
            PhysicalNumber = physicalNumber;
            Description = description;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets the number of the channel on the device.
        /// </summary>
        public int PhysicalNumber { get; }

        /// <summary>
        /// Gets the user description of the channel.
        /// </summary>
        public string Description { get; }

        #endregion Properties

        /// <summary>
        /// Returns the description.
        /// </summary>
        public override string ToString()
        {
            return Description;
        }

        // Joins the non-empty parts with spaces.
        internal static string Join(params string[] parts)
        {
            return string.Join(" ", System.Array.FindAll(parts, x => !string.IsNullOrEmpty(x)));
        }
    }
}

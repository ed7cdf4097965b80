namespace Melvitia.Record.RecordDataTypes.DataGridModels.Columns
{
    /// <summary>
    /// Analog channel column; its cells are <see cref="Samples.AnalogSample"/> or, for averaged records, <see cref="Samples.AnalogAverageSample"/>.
    /// </summary>
    public class AnalogChannel : Channel
    {
        #region Constructors

        /// <summary>
        /// Creates an analog channel column.
        /// </summary>
        /// <param name="propertyNameColumn">Unique name of the column.</param>
        /// <param name="physicalNumber">Number of the channel on the device.</param>
        /// <param name="description">User description of the channel.</param>
        /// <param name="quantityName">Name of the measured quantity.</param>
        /// <param name="quantityUnit">Unit of the measured quantity.</param>
        /// <param name="quantityDecs">Count of decimals shown.</param>
        /// <param name="isAverageValue">True when the record holds averages with minimum and maximum per interval.</param>
        public AnalogChannel(string propertyNameColumn, int physicalNumber, string description, string quantityName, string quantityUnit, int quantityDecs, bool isAverageValue)
            : base(propertyNameColumn, physicalNumber, description)
        {
            QuantityName = quantityName;
            QuantityUnit = quantityUnit;
            QuantityDecs = quantityDecs;
            IsAverageValue = isAverageValue;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets the name of the measured quantity.
        /// </summary>
        public string QuantityName { get; }

        /// <summary>
        /// Gets the unit of the measured quantity.
        /// </summary>
        public string QuantityUnit { get; }

        /// <summary>
        /// Gets the count of decimals shown.
        /// </summary>
        public int QuantityDecs { get; }

        /// <summary>
        /// Gets whether the record holds averages with minimum and maximum per interval.
        /// </summary>
        public bool IsAverageValue { get; }

        #endregion Properties

        /// <summary>
        /// Returns the title, e.g. "Room Temperature [°C]", marked "Ø" for averages.
        /// </summary>
        public override string ToString()
        {
            return IsAverageValue ? ToStringIgnoreIsAverage() + " Ø" : ToStringIgnoreIsAverage();
        }

        /// <summary>
        /// Returns the title without the average mark, e.g. "Room Temperature [°C]".
        /// </summary>
        public string ToStringIgnoreIsAverage()
        {
            return Join(Description, QuantityName, string.IsNullOrEmpty(QuantityUnit) ? null : "[" + QuantityUnit + "]");
        }
    }
}

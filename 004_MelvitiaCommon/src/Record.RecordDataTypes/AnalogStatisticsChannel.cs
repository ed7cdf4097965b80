namespace Melvitia.Record.RecordDataTypes
{
    /// <summary>
    /// Statistics of an analog channel over the shown record data.
    /// </summary>
    public class AnalogStatisticsChannel
    {
        /// <summary>
        /// Creates the statistics of an analog channel.
        /// </summary>
        /// <param name="name">Channel name.</param>
        /// <param name="decimals">Count of decimals of the channel.</param>
        /// <param name="isAnyError">True when some values are errors.</param>
        /// <param name="isOnlyError">True when all values are errors.</param>
        /// <param name="isTimeError">True when the sample interval is not constant.</param>
        /// <param name="count">Count of valid values.</param>
        /// <param name="minValue">Minimum of the valid values.</param>
        /// <param name="maxValue">Maximum of the valid values.</param>
        /// <param name="avgValue">Average of the valid values.</param>
        /// <param name="mktValue">Mean kinetic temperature of the valid values.</param>
        /// <param name="stdValue">Standard deviation of the valid values.</param>
        public AnalogStatisticsChannel(string name, int decimals, bool isAnyError, bool isOnlyError, bool isTimeError, uint count, double minValue, double maxValue, double avgValue, double mktValue, double stdValue)
        {
            Name = name;
            IsAnyError = isAnyError;
            IsOnlyError = isOnlyError;
            IsTimeError = isTimeError;
            Count = count;
            MinValue = minValue;
            MaxValue = maxValue;
            AvgValue = avgValue;
            MKTValue = mktValue;
            StdValue = stdValue;
        }

        /// <summary>Gets the channel name.</summary>
        public string Name { get; }

        /// <summary>Gets whether some values are errors.</summary>
        public bool IsAnyError { get; }

        /// <summary>Gets whether all values are errors (the values below mean nothing).</summary>
        public bool IsOnlyError { get; }

        /// <summary>Gets whether the sample interval is not constant.</summary>
        public bool IsTimeError { get; }

        /// <summary>Gets the count of valid values.</summary>
        public uint Count { get; }

        /// <summary>Gets the minimum of the valid values.</summary>
        public double MinValue { get; }

        /// <summary>Gets the maximum of the valid values.</summary>
        public double MaxValue { get; }

        /// <summary>Gets the average of the valid values.</summary>
        public double AvgValue { get; }

        /// <summary>Gets the mean kinetic temperature of the valid values.</summary>
        public double MKTValue { get; }

        /// <summary>Gets the standard deviation of the valid values.</summary>
        public double StdValue { get; }
    }
}

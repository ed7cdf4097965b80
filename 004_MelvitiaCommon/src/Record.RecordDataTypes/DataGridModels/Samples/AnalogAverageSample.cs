using Melvitia.Types;

namespace Melvitia.Record.RecordDataTypes.DataGridModels.Samples
{
    /// <summary>
    /// Sample of an averaged analog channel: average, minimum and maximum of the interval.
    /// </summary>
    public class AnalogAverageSample : AnalogSample
    {
        /// <summary>
        /// Creates an averaged analog sample.
        /// </summary>
        /// <param name="value">Average of the interval.</param>
        /// <param name="valueMin">Minimum of the interval.</param>
        /// <param name="valueMax">Maximum of the interval.</param>
        /// <param name="interrupt">True when the record was interrupted before this sample.</param>
        /// <param name="existAlarms">True when the record holds the alarm states.</param>
        /// <param name="alarm1State">True when alarm 1 is active.</param>
        /// <param name="alarm2State">True when alarm 2 is active.</param>
        public AnalogAverageSample(FloatAndState value, FloatAndState valueMin, FloatAndState valueMax, bool interrupt, bool existAlarms, bool alarm1State, bool alarm2State)
            : base(value, interrupt, existAlarms, alarm1State, alarm2State)
        {
            ValueMin = valueMin;
            ValueMax = valueMax;
        }

        /// <summary>
        /// Gets the minimum of the interval.
        /// </summary>
        public FloatAndState ValueMin { get; }

        /// <summary>
        /// Gets the maximum of the interval.
        /// </summary>
        public FloatAndState ValueMax { get; }
    }
}

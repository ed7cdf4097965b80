using Melvitia.Types;

namespace Melvitia.Record.RecordDataTypes.DataGridModels.Samples
{
    /// <summary>
    /// Sample of an analog channel.
    /// </summary>
    public class AnalogSample : SampleWithAlarms
    {
        /// <summary>
        /// Creates an analog sample.
        /// </summary>
        /// <param name="value">Measured value with its state.</param>
        /// <param name="interrupt">True when the record was interrupted before this sample.</param>
        /// <param name="existAlarms">True when the record holds the alarm states.</param>
        /// <param name="alarm1State">True when alarm 1 is active.</param>
        /// <param name="alarm2State">True when alarm 2 is active.</param>
        public AnalogSample(FloatAndState value, bool interrupt, bool existAlarms, bool alarm1State, bool alarm2State)
            : base(interrupt, existAlarms, alarm1State, alarm2State)
        {
            Value = value;
        }

        /// <summary>
        /// Gets the measured value (the average for <see cref="AnalogAverageSample"/>).
        /// </summary>
        public FloatAndState Value { get; }
    }
}

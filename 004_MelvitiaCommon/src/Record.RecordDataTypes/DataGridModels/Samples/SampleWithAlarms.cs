namespace Melvitia.Record.RecordDataTypes.DataGridModels.Samples
{
    /// <summary>
    /// Sample of a channel with two alarms.
    /// </summary>
    public abstract class SampleWithAlarms : Sample
    {
        /// <summary>
        /// Creates a sample with alarm states.
        /// </summary>
        /// <param name="interrupt">True when the record was interrupted before this sample.</param>
        /// <param name="existAlarms">True when the record holds the alarm states.</param>
        /// <param name="alarm1State">True when alarm 1 is active.</param>
        /// <param name="alarm2State">True when alarm 2 is active.</param>
        protected SampleWithAlarms(bool interrupt, bool existAlarms, bool alarm1State, bool alarm2State)
            : base(interrupt)
        {
            ExistAlarms = existAlarms;
            Alarm1State = alarm1State;
            Alarm2State = alarm2State;
        }

        /// <summary>
        /// Gets whether the record holds the alarm states; otherwise <see cref="Alarm1State"/> and <see cref="Alarm2State"/> mean nothing.
        /// </summary>
        public bool ExistAlarms { get; }

        /// <summary>
        /// Gets whether alarm 1 is active.
        /// </summary>
        public bool Alarm1State { get; }

        /// <summary>
        /// Gets whether alarm 2 is active.
        /// </summary>
        public bool Alarm2State { get; }
    }
}

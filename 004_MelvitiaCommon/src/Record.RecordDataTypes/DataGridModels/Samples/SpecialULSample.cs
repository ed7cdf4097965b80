namespace Melvitia.Record.RecordDataTypes.DataGridModels.Samples
{
    /// <summary>
    /// U-Logger device states of a row.
    /// </summary>
    public class SpecialULSample : Sample
    {
        /// <summary>
        /// Creates a U-Logger device states sample.
        /// </summary>
        public SpecialULSample(bool audioAlarmActive, bool ledSignaling, bool externalPowerLost, bool measurementError, bool configurationError, bool memoryLimitReached, bool rtcError, bool lowBattery, string actionText, bool interrupt)
            : base(interrupt)
        {
            AudioAlarmActive = audioAlarmActive;
            LEDSignaling = ledSignaling;
            ExternalPowerLost = externalPowerLost;
            MeasurementError = measurementError;
            ConfigurationError = configurationError;
            MemoryLimitReached = memoryLimitReached;
            RTCError = rtcError;
            LowBattery = lowBattery;
            ActionText = actionText;
        }

        /// <summary>Gets whether the audio alarm sounds.</summary>
        public bool AudioAlarmActive { get; }

        /// <summary>Gets whether the LED signals an alarm.</summary>
        public bool LEDSignaling { get; }

        /// <summary>Gets whether the external power is lost.</summary>
        public bool ExternalPowerLost { get; }

        /// <summary>Gets whether a measurement error occurred.</summary>
        public bool MeasurementError { get; }

        /// <summary>Gets whether a configuration error occurred.</summary>
        public bool ConfigurationError { get; }

        /// <summary>Gets whether the memory limit is reached.</summary>
        public bool MemoryLimitReached { get; }

        /// <summary>Gets whether the real time clock failed.</summary>
        public bool RTCError { get; }

        /// <summary>Gets whether the battery is low.</summary>
        public bool LowBattery { get; }

        /// <summary>Gets the text of the action recorded in this row.</summary>
        public string ActionText { get; }
    }
}

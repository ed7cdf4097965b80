namespace Melvitia.Record.RecordDataTypes.DataGridModels.Samples
{
    /// <summary>
    /// Multilogger device states of a row.
    /// </summary>
    public class SpecialMLSample : Sample
    {
        /// <summary>
        /// Creates a Multilogger device states sample.
        /// </summary>
        public SpecialMLSample(bool audioAlarmActive, bool alarmOutputActive, bool externalPowerLost, bool measurementError, bool configurationError, bool selfTestError, bool memoryLimitReached, bool rtcError, bool enableSignalActive, string actionText, bool interrupt)
            : base(interrupt)
        {
            AudioAlarmActive = audioAlarmActive;
            AlarmOutputActive = alarmOutputActive;
            ExternalPowerLost = externalPowerLost;
            MeasurementError = measurementError;
            ConfigurationError = configurationError;
            SelfTestError = selfTestError;
            MemoryLimitReached = memoryLimitReached;
            RTCError = rtcError;
            EnableSignalActive = enableSignalActive;
            ActionText = actionText;
        }

        /// <summary>Gets whether the audio alarm sounds.</summary>
        public bool AudioAlarmActive { get; }

        /// <summary>Gets whether the alarm output is active.</summary>
        public bool AlarmOutputActive { get; }

        /// <summary>Gets whether the external power is lost.</summary>
        public bool ExternalPowerLost { get; }

        /// <summary>Gets whether a measurement error occurred.</summary>
        public bool MeasurementError { get; }

        /// <summary>Gets whether a configuration error occurred.</summary>
        public bool ConfigurationError { get; }

        /// <summary>Gets whether the self test failed.</summary>
        public bool SelfTestError { get; }

        /// <summary>Gets whether the memory limit is reached.</summary>
        public bool MemoryLimitReached { get; }

        /// <summary>Gets whether the real time clock failed.</summary>
        public bool RTCError { get; }

        /// <summary>Gets whether the enable signal is active.</summary>
        public bool EnableSignalActive { get; }

        /// <summary>Gets the text of the action recorded in this row.</summary>
        public string ActionText { get; }
    }
}

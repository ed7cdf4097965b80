namespace Melvitia.Configuration.Types.RSLogger
{
    /// <summary>
    /// Configuration of one RSLogger channel. Channels 1 to 4 read two bytes each of the ADC data;
    /// counters read bytes 4 to 7. The raw value is turned into the user's value by
    /// (raw * Calibration_K + Calibration_Q) * UserCalibration_K + UserCalibration_Q.
    /// </summary>
    public class ChannelRSLogger : ChannelBase
    {
        #region Variables

        private InputTypeEnum inputType;

        private string binarStateOnDescription;

        private string binarStateOffDescription;

        private readonly ChannelAlarm alarm;

        private double calibration_K;

        private double calibration_Q;

        private double userCalibration_K;

        private double userCalibration_Q;

        #endregion Variables

        #region Constructors

        /// <summary>
        /// Creates a channel of a configuration with unit calibration and the alarm off.
        /// </summary>
        /// <param name="configuration">Configuration the channel belongs to.</param>
        public ChannelRSLogger(ConfigurationRSLogger configuration)
        {
            alarm = new ChannelAlarm();
            calibration_K = 1.0;
            userCalibration_K = 1.0;
        }

        #endregion Constructors

        #region Properties

        /// <summary>Gets or sets the input type.</summary>
        public InputTypeEnum InputType
        {
            get { return inputType; }
            set { inputType = value; }
        }

        /// <summary>Gets whether the channel is a binary (two-state) input.</summary>
        public bool IsBinar
        {
            get { return inputType == InputTypeEnum.DIGITAL; }
        }

        /// <summary>Gets whether the channel is a counter.</summary>
        public bool IsCounter
        {
            get { return inputType == InputTypeEnum.CNT_ENERGY || inputType == InputTypeEnum.CNT_VOLUME; }
        }

        /// <summary>Gets whether the channel's values are temperatures, shown in the chosen temperature unit.</summary>
        public bool HasTemperatureUnit
        {
            get { return inputType == InputTypeEnum.NiT || inputType == InputTypeEnum.PtT || inputType == InputTypeEnum.COMP_DP; }
        }

        /// <summary>Gets or sets the text of the binary input's state 1.</summary>
        public string BinarStateOnDescription
        {
            get { return binarStateOnDescription; }
            set { binarStateOnDescription = value; }
        }

        /// <summary>Gets or sets the text of the binary input's state 0.</summary>
        public string BinarStateOffDescription
        {
            get { return binarStateOffDescription; }
            set { binarStateOffDescription = value; }
        }

        /// <summary>Gets the alarm limits.</summary>
        public ChannelAlarm Alarm
        {
            get { return alarm; }
        }

        /// <summary>Gets or sets the factory calibration gain.</summary>
        public double Calibration_K
        {
            get { return calibration_K; }
            set { calibration_K = value; }
        }

        /// <summary>Gets or sets the factory calibration offset.</summary>
        public double Calibration_Q
        {
            get { return calibration_Q; }
            set { calibration_Q = value; }
        }

        /// <summary>Gets or sets the user calibration gain.</summary>
        public double UserCalibration_K
        {
            get { return userCalibration_K; }
            set { userCalibration_K = value; }
        }

        /// <summary>Gets or sets the user calibration offset.</summary>
        public double UserCalibration_Q
        {
            get { return userCalibration_Q; }
            set { userCalibration_Q = value; }
        }

        #endregion Properties
    }
}

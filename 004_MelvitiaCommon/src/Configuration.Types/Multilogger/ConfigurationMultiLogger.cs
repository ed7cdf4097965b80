using System.Collections.Generic;
using System.Linq;

namespace Melvitia.Configuration.Types.Multilogger
{
    /// <summary>
    /// Configuration of a Multilogger.
    /// </summary>
    public class ConfigurationMultiLogger : Configuration
    {
        #region Constants

        /// <summary>
        /// Probe code of the binary (two-state) input probe.
        /// </summary>
        public const byte BinaryProbe = 0x40;

        /// <summary>
        /// Input whose binary probe uses the "A" state texts; the other inputs use the "B" texts.
        /// </summary>
        private const byte BinaryInputA = 0x02;

        #endregion Constants

        #region Variables

        private readonly List<DeviceInput> inputs;

        private readonly List<ChannelMultilogger> channels;

        private bool acousticAlarm;

        private bool memoryAlarm;

        private string binaryStateTrueDescriptionA;

        private string binaryStateFalseDescriptionA;

        private string binaryStateTrueDescriptionB;

        private string binaryStateFalseDescriptionB;

        #endregion Variables

        #region Constructors

        /// <summary>
        /// Creates a configuration without inputs and channels.
        /// </summary>
        public ConfigurationMultiLogger()
        {
            inputs = new List<DeviceInput>();
            channels = new List<ChannelMultilogger>();
        }

        #endregion Constructors

        #region Properties

        /// <summary>Gets the inputs.</summary>
        public List<DeviceInput> Inputs
        {
            get { return inputs; }
        }

        /// <summary>Gets the channels.</summary>
        public List<ChannelMultilogger> Channels
        {
            get { return channels; }
        }

        /// <summary>Gets or sets whether the logger sounds its alarms.</summary>
        public bool AcousticAlarm
        {
            get { return acousticAlarm; }
            set { acousticAlarm = value; }
        }

        /// <summary>Gets or sets whether the logger raises an alarm when its memory is over 95 % full.</summary>
        public bool MemoryAlarm
        {
            get { return memoryAlarm; }
            set { memoryAlarm = value; }
        }

        /// <summary>Gets or sets the text of state 1 of the binary probe on input 2.</summary>
        public string BinaryStateTrueDescriptionA
        {
            get { return binaryStateTrueDescriptionA; }
            set { binaryStateTrueDescriptionA = value; }
        }

        /// <summary>Gets or sets the text of state 0 of the binary probe on input 2.</summary>
        public string BinaryStateFalseDescriptionA
        {
            get { return binaryStateFalseDescriptionA; }
            set { binaryStateFalseDescriptionA = value; }
        }

        /// <summary>Gets or sets the text of state 1 of a binary probe on another input.</summary>
        public string BinaryStateTrueDescriptionB
        {
            get { return binaryStateTrueDescriptionB; }
            set { binaryStateTrueDescriptionB = value; }
        }

        /// <summary>Gets or sets the text of state 0 of a binary probe on another input.</summary>
        public string BinaryStateFalseDescriptionB
        {
            get { return binaryStateFalseDescriptionB; }
            set { binaryStateFalseDescriptionB = value; }
        }

        #endregion Properties

        #region Public methods

        /// <summary>
        /// True when a binary probe is plugged into the input.
        /// </summary>
        /// <param name="input">Input number.</param>
        public bool IsProbeBinary(byte input)
        {
            return inputs.Any(i => i.Number == input && i.Probe.DataValue == BinaryProbe);
        }

        /// <summary>
        /// True when the other configuration has the same inputs and channels, in the same order, shown the same way.
        /// </summary>
        public bool IsSameChannelsSettings(ConfigurationMultiLogger other)
        {
            return inputs.Count == other.inputs.Count
                && inputs.Zip(other.inputs, (a, b) => a.Number == b.Number && a.Description == b.Description && a.Probe.DataValue == b.Probe.DataValue).All(same => same)
                && channels.Count == other.channels.Count
                && channels.Zip(other.channels, (a, b) => a.IsSameSettings(b)).All(same => same);
        }

        /// <inheritdoc/>
        public override bool GetChannelBinaryDescription(int number, out string stateTrueDesc, out string stateFalseDesc)
        {
            ChannelMultilogger channel = channels.FirstOrDefault(ch => ch.Number == number);
            bool isBinar = channel != null && IsProbeBinary(channel.Input);
            bool isA = isBinar && channel.Input == BinaryInputA;
            stateTrueDesc = isBinar ? (isA ? binaryStateTrueDescriptionA : binaryStateTrueDescriptionB) : null;
            stateFalseDesc = isBinar ? (isA ? binaryStateFalseDescriptionA : binaryStateFalseDescriptionB) : null;
            return isBinar;
        }

        #endregion Public methods

        #region Protected methods

        /// <inheritdoc/>
        protected override IChannel GetChannel(int number)
        {
            return channels.FirstOrDefault(ch => ch.Number == number);
        }

        #endregion Protected methods
    }
}

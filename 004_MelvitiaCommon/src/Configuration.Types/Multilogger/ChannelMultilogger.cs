using Melvitia.Configuration.Types.DeviceTypes;

namespace Melvitia.Configuration.Types.Multilogger
{
    /// <summary>
    /// Configuration of one Multilogger channel (1 to 16): the input it measures on and its quantity.
    /// </summary>
    public class ChannelMultilogger : IChannel
    {
        #region Variables

        private byte number;

        private string description;

        private string physicalUnit;

        private byte decimals;

        private byte input;

        private ByteType type;

        #endregion Variables

        #region Constructors

        /// <summary>
        /// Creates a channel of type code 0.
        /// </summary>
        public ChannelMultilogger()
        {
            type = new ByteType(0);
        }

        #endregion Constructors

        #region Properties

        /// <inheritdoc/>
        public byte Number
        {
            get { return number; }
            set { number = value; }
        }

        /// <inheritdoc/>
        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        /// <inheritdoc/>
        public string PhysicalUnit
        {
            get { return physicalUnit; }
            set { physicalUnit = value; }
        }

        /// <inheritdoc/>
        public byte Decimals
        {
            get { return decimals; }
            set { decimals = value; }
        }

        /// <summary>Gets or sets the number of the input the channel measures on.</summary>
        public byte Input
        {
            get { return input; }
            set { input = value; }
        }

        /// <summary>Gets or sets the quantity code; see <see cref="ConfUtils.IsMultiloggerChannelCalculated"/>.</summary>
        public ByteType Type
        {
            get { return type; }
            set { type = value; }
        }

        #endregion Properties

        #region Internal methods

        /// <summary>
        /// True when the other channel is shown the same way.
        /// </summary>
        internal bool IsSameSettings(ChannelMultilogger other)
        {
            return number == other.number && input == other.input && type.DataValue == other.type.DataValue
                && description == other.description && physicalUnit == other.physicalUnit && decimals == other.decimals;
        }

        #endregion Internal methods
    }
}

using Melvitia.Configuration.Types.DeviceTypes;

namespace Melvitia.Configuration.Types.Multilogger
{
    /// <summary>
    /// Configuration of one Multilogger channel (1 to 16): the input it measures on and its quantity.
    /// </summary>
    public class ChannelMultilogger : ChannelBase
    {
        #region Variables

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
            return IsSameBase(other) && input == other.input && type.DataValue == other.type.DataValue;
        }

        #endregion Internal methods
    }
}

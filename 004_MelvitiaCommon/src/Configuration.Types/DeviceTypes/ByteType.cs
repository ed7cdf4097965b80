namespace Melvitia.Configuration.Types.DeviceTypes
{
    /// <summary>
    /// One byte of device configuration holding a device code, such as a probe type or a channel type.
    /// </summary>
    public class ByteType
    {
        #region Variables

        private readonly byte dataValue;

        #endregion Variables

        #region Constructors

        /// <summary>
        /// Creates the value.
        /// </summary>
        /// <param name="dataValue">The device code.</param>
        public ByteType(byte dataValue)
        {
            this.dataValue = dataValue;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets the device code.
        /// </summary>
        public byte DataValue
        {
            get { return dataValue; }
        }

        #endregion Properties
    }
}

using Melvitia.Configuration.Types.DeviceTypes;

namespace Melvitia.Configuration.Types.Multilogger
{
    /// <summary>
    /// One input of a Multilogger, numbered from 0 (shown as IN1), with the probe plugged into it.
    /// </summary>
    public class DeviceInput
    {
        #region Variables

        private byte number;

        private string description;

        private ByteType probe;

        #endregion Variables

        #region Constructors

        /// <summary>
        /// Creates an input without a probe (probe code 0).
        /// </summary>
        public DeviceInput()
        {
            probe = new ByteType(0);
        }

        #endregion Constructors

        #region Properties

        /// <summary>Gets or sets the input number (from 0).</summary>
        public byte Number
        {
            get { return number; }
            set { number = value; }
        }

        /// <summary>Gets or sets the user's description of the input.</summary>
        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        /// <summary>Gets or sets the code of the probe plugged into the input; 0 means none.</summary>
        public ByteType Probe
        {
            get { return probe; }
            set { probe = value; }
        }

        #endregion Properties
    }
}

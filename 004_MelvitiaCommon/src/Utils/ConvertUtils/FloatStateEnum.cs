namespace Melvitia.Utils.ConvertUtils
{
    /// <summary>
    /// State of a measured value. The device families name the two states differently;
    /// each spelling is the same value.
    /// </summary>
    public enum FloatStateEnum
    {
        /// <summary>The value is a valid measurement.</summary>
        OK = 0,

        /// <summary>Same as <see cref="OK"/>.</summary>
        Ok = OK,

        /// <summary>Same as <see cref="OK"/>.</summary>
        CORRECT = OK,

        /// <summary>Same as <see cref="OK"/> (the value carries no error state).</summary>
        NotState = OK,

        /// <summary>The value is not a measurement but the device's error code.</summary>
        Error = 1,

        /// <summary>Same as <see cref="Error"/>.</summary>
        ERROR_OR_OVERFLOW = Error,

        /// <summary>Same as <see cref="Error"/>.</summary>
        EXCEPTION = Error,

        /// <summary>Same as <see cref="Error"/>.</summary>
        VAL_STATE_ERR = Error
    }
}

using System;

namespace Melvitia.Utils.ConvertUtils
{
    /// <summary>
    /// Date and time as the loggers send them.
    /// </summary>
    public static class DateTimeUtils
    {
        #region Constants

        /// <summary>
        /// Start of the device time count.
        /// </summary>
        private static readonly DateTime DeviceEpoch = new DateTime(2000, 1, 1, 0, 0, 0);

        #endregion Constants

        #region Public methods

        /// <summary>
        /// Reads a device time: 4 bytes, most significant first, counting the seconds since
        /// 1 January 2000 00:00:00 (device local time). A mark never set reads as that start time.
        /// </summary>
        /// <param name="data">Bytes holding the time.</param>
        /// <param name="offset">Index of the first of the four bytes.</param>
        /// <returns>The device time.</returns>
        public static DateTime BytesToDateTime(byte[] data, int offset)
        {
            uint seconds = ((uint)data[offset] << 24) | ((uint)data[offset + 1] << 16) | ((uint)data[offset + 2] << 8) | data[offset + 3];
            return DeviceEpoch.AddSeconds(seconds);
        }

        #endregion Public methods
    }
}

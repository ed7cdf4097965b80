using System.Linq;

namespace Melvitia.Types
{
    /// <summary>
    /// Four bytes of device data, most significant byte first, such as a serial number written
    /// as eight BCD digits. Two instances are equal when they hold the same bytes.
    /// </summary>
    public class FourBytesType
    {
        #region Variables

        private readonly byte[] data;

        #endregion Variables

        #region Constructors

        /// <summary>
        /// Creates the value from four bytes, most significant first.
        /// </summary>
        /// <param name="data">The four bytes (copied).</param>
        public FourBytesType(byte[] data)
        {
            this.data = (byte[])data.Clone();
        }

        #endregion Constructors

        #region Public methods

        /// <summary>
        /// Reads the bytes as eight BCD digits, e.g. 12 34 56 78 (hex) gives 12345678.
        /// </summary>
        public int ToBCDInt()
        {
            int result = 0;
            foreach (byte b in data)
            {
                result = (result * 100) + ((b >> 4) * 10) + (b & 0x0F);
            }

            return result;
        }

        /// <summary>
        /// Returns the bytes as hexadecimal digits, which for BCD data are the decimal digits, e.g. "12345678".
        /// </summary>
        public override string ToString()
        {
            return string.Concat(data.Select(b => b.ToString("X2")));
        }

        /// <summary>
        /// True when <paramref name="obj"/> is a <see cref="FourBytesType"/> holding the same bytes.
        /// </summary>
        public override bool Equals(object obj)
        {
            FourBytesType other = obj as FourBytesType;
            return other != null && data.SequenceEqual(other.data);
        }

        /// <summary>
        /// Hash of the four bytes.
        /// </summary>
        public override int GetHashCode()
        {
            return data.Aggregate(17, (hash, b) => (hash * 31) + b);
        }

        /// <summary>
        /// Value equality; two nulls are equal.
        /// </summary>
        public static bool operator ==(FourBytesType a, FourBytesType b)
        {
            return ReferenceEquals(a, null) ? ReferenceEquals(b, null) : a.Equals(b);
        }

        /// <summary>
        /// Value inequality.
        /// </summary>
        public static bool operator !=(FourBytesType a, FourBytesType b)
        {
            return !(a == b);
        }

        #endregion Public methods
    }
}

/*
 * Implements a closed set of three channel types as singleton instances numbered 0, 1 and 2 in
 * creation order. The constructor is private, so no other instances exist, and reference
 * comparison, as in IsAnalog and ChannelGroup, identifies a type. The number indexes both the
 * instance array and the text array. FromInt(1) gives Analog, and an out-of-range number such as
 * -1 or 7 gives Unknown.
 */
namespace Melvitia.Reports.Data.Objects.Unique
{
	//	class channel type
	public class ChannelType
	{
		//	constants
		private static readonly string[] TEXTS;

		public static readonly ChannelType Unknown;
		public static readonly ChannelType Analog;
		public static readonly ChannelType Binary;

		public static readonly ChannelType[] AllChannelTypes;

		//	storage
		private int intValue;

		//	static constructor
		static ChannelType()
		{
			int value = 0;

			//	create types
			Unknown = new ChannelType(value++);
			Analog =  new ChannelType(value++);
			Binary =  new ChannelType(value++);

			//	create their array
			AllChannelTypes = new ChannelType[value];

			//	don't change the order
			AllChannelTypes[Unknown.ToInt()] = Unknown;
			AllChannelTypes[Analog.ToInt()] = Analog;
			AllChannelTypes[Binary.ToInt()] = Binary;

			//	don't change the order
			TEXTS = new string[value];

			TEXTS[Unknown.ToInt()] = "Unknown channel";
			TEXTS[Analog.ToInt()] = "Analog channel";
			TEXTS[Binary.ToInt()] = "Binary channel";
		}

        //	constructor
		private ChannelType(int intValue)
		{
			this.intValue = intValue;
		}

		public bool IsAnalog
		{
			get { return this == Analog; }
		}

		public bool IsBinary
		{
			get { return this == Binary; }
		}

		//	int conversion
		public static ChannelType FromInt(int value)
		{
			//	returns channel type if value is valid, otherwise, `unknown'
			return (value < 0 || value >= AllChannelTypes.Length)
				? Unknown : AllChannelTypes[value];
		}

		public int ToInt()
		{
			return intValue;
		}

		//	text
		public override string ToString()
		{
			// The texts are fixed English strings, not localized ones.
			return TEXTS[intValue];
		}
	}
}

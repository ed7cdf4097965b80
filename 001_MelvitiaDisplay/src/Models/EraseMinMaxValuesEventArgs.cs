/*
 * Event data naming a device and a bit mask of channels whose min/max values are to be erased.
 */
using System.Collections;

namespace Melvitia.Display.Models
{
	public class EraseMinMaxValuesEventArgs : DeviceEventArgs
	{
		public BitArray ChannelsNumber { get; private set; }

		public EraseMinMaxValuesEventArgs(int aDeviceSerialNumber)
			: base(aDeviceSerialNumber)
		{
			// The default mask selects all 16 channels.
			ChannelsNumber = new BitArray(16, true);
		}

		public EraseMinMaxValuesEventArgs(int aDeviceSerialNumber, BitArray aChannelsNumber)
			: base(aDeviceSerialNumber)
		{
			// The caller's array is stored by reference, not copied.
			ChannelsNumber = aChannelsNumber;
		}
	}
}

/*
 * Event data carrying a device serial number, which is set only by the constructor.
 */
using System;

namespace Melvitia.Display.Models
{
	public class DeviceEventArgs : EventArgs
	{
		public int DeviceSerialNumber { get; private set; }

		public DeviceEventArgs(int aDeviceSerialNumber)
		{
			DeviceSerialNumber = aDeviceSerialNumber;
		}
	}
}

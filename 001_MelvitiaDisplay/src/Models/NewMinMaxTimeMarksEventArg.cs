/*
 * Event data pairing a device serial number with raw min/max time-mark bytes.
 */
namespace Melvitia.Display.Models
{
	public class NewMinMaxTimeMarksEventArg : DeviceEventArgs
	{
		public byte[] Data { get; private set; }

		public NewMinMaxTimeMarksEventArg(int aDeviceSerialNumber, byte[] aData)
			: base(aDeviceSerialNumber)
		{
			Data = aData;
		}
	}
}

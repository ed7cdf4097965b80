/*
 * Contract for receiving a device's new min/max time marks as a model.
 */
using Melvitia.Display.Models;

namespace Melvitia.Display.ViewModels
{
	public interface IMinMaxMarks
	{
		void NewMinMaxTimeMarks(MinMaxTimeMarksDeviceModel aMinMaxTimeMarksModel);
	}
}

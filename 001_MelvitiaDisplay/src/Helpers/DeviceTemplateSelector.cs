/*
 * Picks a WPF data template for a device view model by its runtime type. It returns whichever of
 * three settable template properties matches, so those properties must be assigned before
 * selection runs.
 */
using System.Windows;
using System.Windows.Controls;
using Melvitia.Display.ViewModels.MultiLogger;
using Melvitia.Display.ViewModels.RSLogger;
using Melvitia.Display.ViewModels.ULogger;

namespace Melvitia.Display.Helpers
{
	public class DeviceTemplateSelector : DataTemplateSelector
	{
		public DataTemplate MultiloggerTemplate { get; set; }

		public DataTemplate RSLoggerTemplate { get; set; }

		public DataTemplate ULoggerTemplate { get; set; }

		public override DataTemplate SelectTemplate(object item, DependencyObject container)
		{
			if (item is MultiloggerViewModel)
			{
				return MultiloggerTemplate;
			}
			if (item is RSLoggerViewModel)
			{
				return RSLoggerTemplate;
			}
			if (item is ULoggerViewModel)
			{
				return ULoggerTemplate;
			}
			// Null items or any other type yield null.
			return default(DataTemplate);
		}
	}
}

/*
 * Lists the three channel graph color modes: value, alarm and error.
 */
namespace Melvitia.Display.ViewModels.Graphs
{
	public enum ChannelGraphColorMode
	{
		value,
		alarm,
		error
	}
}

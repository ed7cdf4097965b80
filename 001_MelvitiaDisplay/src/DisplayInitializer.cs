/*
 * Declares two parameterless void delegate types, one for display commands and one for startup.
 */
namespace Melvitia.Display
{
	public delegate void DisplayCommandDelegate();

	public delegate void DisplayStartDelegate();
}

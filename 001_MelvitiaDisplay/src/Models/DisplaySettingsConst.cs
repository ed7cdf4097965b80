/*
 * Defines CALCULATED_INPUT_NUMBER as 255, the largest byte value.
 */
namespace Melvitia.Display.Models
{
	public static class DisplaySettingsConst
	{
		public const byte CALCULATED_INPUT_NUMBER = byte.MaxValue;
	}
}

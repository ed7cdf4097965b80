/*
 * Holds one shared string constant, "IN", for display code.
 */
namespace Melvitia.Display.Constants
{
	public static class StrConst
	{
		public const string InputDescConst = "IN";
	}
}

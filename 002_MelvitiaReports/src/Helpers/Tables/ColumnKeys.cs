/*
 * String keys for column settings; each value equals its constant's name.
 */
namespace Melvitia.Reports.Helpers.Tables {
	internal static class ColumnKeys {
		public const string Title      = "Title";
		public const string Decimals   = "Decimals";
		public const string FixedWidth = "FixedWidth";
	}
}

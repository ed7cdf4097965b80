/*
 * Turns report values into display text and uses "-" for anything missing: null strings,
 * DateTime.MinValue or MaxValue, and floats that are infinite, NaN or at their type's limits.
 * Numbers get a fixed count of decimals and an optional unit. Channel names are built from the
 * description, the quantity or signal name, the unit, and the physical number with a localized
 * default text.
 */
using System;
using System.Text;
using Melvitia.Reports.Resources;

namespace Melvitia.Reports.Data.Helpers
{
	//	formatter helper
	public static class Formatter
	{
		//	constants
		private const string NOT_AVAILABLE = "-";

		private static readonly string TS_SIGN_DAYS = StrLocal.FixReportsTotalFormatterSignDays;
		private static readonly string TS_SIGN_HOURS = StrLocal.FixReportsTotalFormatterSignHours;
		private static readonly string TS_SIGN_MINS = StrLocal.FixReportsTotalFormatterSignMinutes;
		private static readonly string TS_SIGN_SECS = StrLocal.FixReportsTotalFormatterSignSeconds;
		private static readonly string DEF_CHANNEL_NAME = StrLocal.FixReportsTotalFormatterChannelName;

		//	formatters
		public static string Format(string value)
		{
			return value ?? NOT_AVAILABLE;
		}

		public static string Format(TimeSpan value)
		{
			// Leading zero parts are skipped, but once a larger part is written every smaller one
			// follows, even when zero. For example, 1 day 0 h 5 min 3 s prints all four parts,
			// while 5 min 3 s prints only minutes and seconds. Fractions of a second are dropped.
			StringBuilder sb = new StringBuilder();
			
			if (value.Days > 0)
			{
				sb.Append(value.Days);
				sb.Append(TS_SIGN_DAYS);
				sb.Append(' ');
			}

			if (value.Hours > 0 || sb.Length > 0)
			{
				sb.Append(value.Hours);
				sb.Append(TS_SIGN_HOURS);
				sb.Append(' ');
			}

			if (value.Minutes > 0 || sb.Length > 0)
			{
				sb.Append(value.Minutes);
				sb.Append(TS_SIGN_MINS);
				sb.Append(' ');
			}

			sb.Append(value.Seconds);
			sb.Append(TS_SIGN_SECS);

			return sb.ToString();
		}

		public static string Format(DateTime value)
		{
			// Other dates use the current culture's default format.
			return (value == DateTime.MinValue || 
				    value == DateTime.MaxValue) ? NOT_AVAILABLE : value.ToString();
		}

		public static string Format(float value, int decs)
		{
			return Format(value, decs, null);
		}

		public static string Format(float value, int decs, string unit)
		{
			if (float.IsInfinity(value) || float.IsNaN(value) ||
				value == float.MinValue || value == float.MaxValue)
			{
				return NOT_AVAILABLE;
			}

			//	build format text for decimal places
			StringBuilder sb = new StringBuilder("F");
			// Example: decs 2 gives "F2", so 3.14159 becomes "3.14" with the current culture's
			// separator, and with unit "V" the result is "3.14 V".
			string decsFormat = sb.Append(decs).ToString();

			//	format value
			string valueText = value.ToString(decsFormat);
			
			//	unit
			if (string.IsNullOrEmpty(unit))
			{
				return valueText;
			}

			sb.Clear();
			sb.Append(valueText);
			sb.Append(' ');
			sb.Append(unit);

			return sb.ToString();
		}

		public static string Format(DateTime dateTime, float value, int decs)
		{
			return Format(dateTime, value, decs, null);
		}

		public static string Format(DateTime dateTime, float value, int decs, string unit)
		{
			// The date is checked first, so a valid date with a missing value still gives "- | "
			// followed by the date.
			if (dateTime == DateTime.MinValue || dateTime == DateTime.MaxValue)
			{
				return NOT_AVAILABLE;
			}

			StringBuilder sb = new StringBuilder(Format(value, decs, unit));
			sb.Append(' ');
			sb.Append('|');
			sb.Append(' ');
			sb.Append(dateTime.ToString());

			return sb.ToString();
		}

		public static string FormatAnalogChannelName(int physicalNumber, string description, string quantityName, string quantityUnit)
		{
			//	preciding bracket flag
			bool precedingBracket = false;

			//	build text step by step
			StringBuilder sb = new StringBuilder();

			// Example: "Tank", "Level", "m" gives "Tank (Level [m])". Without a description it
			// gives "Level [m]". With neither description nor quantity name it gives the localized
			// default name, a space and the number.
			if (string.IsNullOrEmpty(description))
			{
				//	0 description -> append quantity name OR physical number
				if (string.IsNullOrEmpty(quantityName))
				{
                    //  if nothing else exists, show physical number
					sb.Append(DEF_CHANNEL_NAME);
					sb.Append(' ');
					sb.Append(physicalNumber);
				}
				else
				{
                    //  show quantity name
					sb.Append(quantityName);
				}
			}
			else
			{
                //  show description
				sb.Append(description);

				//  and qauntity name if exists
				if (!string.IsNullOrEmpty(quantityName))
				{
					precedingBracket = true;
					sb.Append(' ');
					sb.Append('(');
					sb.Append(quantityName);
				}
			}

            //  show unit if exists
			if (!string.IsNullOrEmpty(quantityUnit))
			{
				sb.Append(' ');
				sb.Append('[');
				sb.Append(quantityUnit);
				sb.Append(']');
			}

            //  show preceding bracket if needed
			if (precedingBracket)
			{
				// The bracket opened after the description closes only after the unit, so the unit
				// sits inside it.
				sb.Append(')');
			}

			return sb.ToString();
		}

		/// <summary>
		/// Binary names follow the same rules, with the signal name in place of the quantity and
		/// never a unit, e.g. "Door (Contact)".
		/// </summary>
		public static string FormatBinaryChannelName(int physicalNumber, string description, string signalName)
		{
			//	building text is same as analog text, return formatted data
			return FormatAnalogChannelName(physicalNumber, description, signalName, null);
		}
	}
}

// Stand-in for FastReport .NET (commercial report engine, served by no registry): formats applied to
// the values of bracketed expressions.
using System;
using System.Globalization;

namespace FastReport.Format
{
    /// <summary>Turns an expression value into text.</summary>
    public abstract class FormatBase
    {
        /// <summary>Text of the value.</summary>
        public abstract string FormatValue(object value);
    }

    /// <summary>A number with fixed decimals, separators and negative pattern (.NET "N" format).</summary>
    public class NumberFormat : FormatBase
    {
        private bool useLocale = true;
        private int decimalDigits = 2;
        private string decimalSeparator = ".";
        private string groupSeparator = ",";
        private int negativePattern = 1;

        /// <summary>Whether the current culture's number format is used instead of the properties below.</summary>
        public bool UseLocale { get { return useLocale; } set { useLocale = value; } }
        /// <summary>Number of decimals.</summary>
        public int DecimalDigits { get { return decimalDigits; } set { decimalDigits = value; } }
        /// <summary>Decimal separator.</summary>
        public string DecimalSeparator { get { return decimalSeparator; } set { decimalSeparator = value; } }
        /// <summary>Group separator.</summary>
        public string GroupSeparator { get { return groupSeparator; } set { groupSeparator = value; } }
        /// <summary>Negative pattern as NumberFormatInfo.NumberNegativePattern (1 is "-n").</summary>
        public int NegativePattern { get { return negativePattern; } set { negativePattern = value; } }

        /// <summary>Formats numbers (any IFormattable); other values print with ToString.</summary>
        public override string FormatValue(object value)
        {
            IFormattable number = value as IFormattable;
            if (number == null) return value.ToString();
            if (useLocale) return number.ToString("N", CultureInfo.CurrentCulture);

            NumberFormatInfo info = new NumberFormatInfo();
            info.NumberDecimalSeparator = decimalSeparator;
            info.NumberGroupSeparator = groupSeparator;
            info.NumberNegativePattern = negativePattern;
            return number.ToString("N" + decimalDigits, info);
        }
    }

    /// <summary>A date and time in a .NET date format string.</summary>
    public class DateFormat : FormatBase
    {
        private string format = "d";

        /// <summary>.NET date and time format string.</summary>
        public string Format { get { return format; } set { format = value; } }

        /// <summary>Formats the value with Format.</summary>
        public override string FormatValue(object value)
        {
            IFormattable date = value as IFormattable;
            return date == null ? value.ToString() : date.ToString(format, CultureInfo.CurrentCulture);
        }
    }

    /// <summary>Any .NET format string, e.g. "\"on\";\"on\";\"off\"" for positive;negative;zero.</summary>
    public class CustomFormat : FormatBase
    {
        private string format = string.Empty;

        /// <summary>.NET format string.</summary>
        public string Format { get { return format; } set { format = value; } }

        /// <summary>Formats the value with Format.</summary>
        public override string FormatValue(object value)
        {
            IFormattable formattable = value as IFormattable;
            return formattable == null ? value.ToString() : formattable.ToString(format, CultureInfo.CurrentCulture);
        }
    }
}

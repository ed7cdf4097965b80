/*
 * Wraps a boolean alarm flag for the report; ToString returns the VALUE_TRUE text when Value is
 * true and the VALUE_FALSE text otherwise.
 */
using Melvitia.Reports.Resources;

namespace Melvitia.Reports.Data.Objects.Unique
{
	public class AlarmStatus
	{
		//	labels
		private static readonly string VALUE_TRUE = StrLocal.FixReportsTotalAlarmStatusAlarmNo;
		private static readonly string VALUE_FALSE = StrLocal.FixReportsTotalAlarmStatusAlarmYes;

		//	value
		public bool Value
		{
			get;
			set;
		}

		public override string ToString()
		{
			return Value ? VALUE_TRUE : VALUE_FALSE;
		}
	}
}

/*
 * Creates the subcolumns of a value main column. The constructor overload picks one of six fixed
 * layouts: measured, average with minimum and maximum, or binary, each with or without two alarm
 * subcolumns. Value subcolumn titles come from localized resources read once into static fields.
 * Alarm titles and all column variables are passed in by the caller. Alarm subcolumns always get 0
 * decimals.
 */
using Melvitia.Reports.Resources;

namespace Melvitia.Reports.Helpers.Tables
{
    /// <summary>
    /// Subcolumns of the value related main columns (measured/average/binary).
    /// </summary>
    class SubColumnsValue : SubColumns
    {
        // Titles of the value subcolumns.
        static readonly string titleMeasured = StrLocal.FixReportValuesSubColTitleMeasured;
        /// <summary>
        /// Average, minimum and maximum titles are used in both average layouts, with or without
        /// alarms.
        /// </summary>
        static readonly string titleAverage = StrLocal.FixReportValuesSubColTitleAverage;
        static readonly string titleMinimum = StrLocal.FixReportValuesSubColTitleMinimum;
        static readonly string titleMaximum = StrLocal.FixReportValuesSubColTitleMaximum;
        static readonly string titleBinary = StrLocal.FixReportValuesSubColTitleBinary;


        // Measured value without alarm values.
        public SubColumnsValue(int subcolumnDecimalsMeasured, string dataColumnVariableMeasured)
            : base(1)
        {
            // A measured value that stands alone gets an empty title. It is titled only when alarm
            // subcolumns share its main column.
            ElementArray[0] = new SubColumn(SubColumnType.Measured, string.Empty, subcolumnDecimalsMeasured, dataColumnVariableMeasured);
        }

        // Measured value with alarm values.
        public SubColumnsValue(int subcolumnDecimalsMeasured, string dataColumnVariableMeasured,
            string subcolumnTitleAlarm1, string dataColumnVariableAlarm1,
            string subcolumnTitleAlarm2, string dataColumnVariableAlarm2)
            : base(3)
        {
            // Layout of three: index 0 measured, 1 alarm 1, 2 alarm 2.
            ElementArray[0] = new SubColumn(SubColumnType.Measured, titleMeasured, subcolumnDecimalsMeasured, dataColumnVariableMeasured);
            ElementArray[1] = new SubColumn(SubColumnType.Alarm1, subcolumnTitleAlarm1, 0, dataColumnVariableAlarm1);
            ElementArray[2] = new SubColumn(SubColumnType.Alarm2, subcolumnTitleAlarm2, 0, dataColumnVariableAlarm2);
        }

        // Average value with minimum and maximum, without alarm values.
        public SubColumnsValue(int subcolumnDecimalsAverage, string dataColumnVariableAverage,
            int subcolumnDecimalsMinimum, string dataColumnVariableMinimum,
            int subcolumnDecimalsMaximum, string dataColumnVariableMaximum)
            : base(3)
        {
            // Layout of three: index 0 average, 1 minimum, 2 maximum.
            ElementArray[0] = new SubColumn(SubColumnType.Average, titleAverage, subcolumnDecimalsAverage, dataColumnVariableAverage);
            ElementArray[1] = new SubColumn(SubColumnType.Minimum, titleMinimum, subcolumnDecimalsMinimum, dataColumnVariableMinimum);
            ElementArray[2] = new SubColumn(SubColumnType.Maximum, titleMaximum, subcolumnDecimalsMaximum, dataColumnVariableMaximum);
        }

        // Average value with minimum and maximum, with alarm values.
        public SubColumnsValue(int subcolumnDecimalsAverage, string dataColumnVariableAverage,
            int subcolumnDecimalsMinimum, string dataColumnVariableMinimum,
            int subcolumnDecimalsMaximum, string dataColumnVariableMaximum,
            string subcolumnTitleAlarm1, string dataColumnVariableAlarm1,
            string subcolumnTitleAlarm2, string dataColumnVariableAlarm2)
            : base(5)
        {
            // Layout of five: average, alarm 1, alarm 2, minimum, maximum. This is the same order
            // as the data columns at offsets 0 to +4.
            ElementArray[0] = new SubColumn(SubColumnType.Average, titleAverage, subcolumnDecimalsAverage, dataColumnVariableAverage);
            ElementArray[1] = new SubColumn(SubColumnType.Alarm1, subcolumnTitleAlarm1, 0, dataColumnVariableAlarm1);
            ElementArray[2] = new SubColumn(SubColumnType.Alarm2, subcolumnTitleAlarm2, 0, dataColumnVariableAlarm2);
            ElementArray[3] = new SubColumn(SubColumnType.Minimum, titleMinimum, subcolumnDecimalsMinimum, dataColumnVariableMinimum);
            ElementArray[4] = new SubColumn(SubColumnType.Maximum, titleMaximum, subcolumnDecimalsMaximum, dataColumnVariableMaximum);
        }

        // Binary value without alarm values.
        public SubColumnsValue(bool isBinaryValue, string dataColumnVariableBinary)
            : base(1)
        {
            // true gives BinaryValue and false gives BinaryTitle. A lone binary subcolumn has an
            // empty title.
            SubColumnType binaryType = isBinaryValue ? SubColumnType.BinaryValue : SubColumnType.BinaryTitle;
            ElementArray[0] = new SubColumn(binaryType, string.Empty, 0, dataColumnVariableBinary);
        }

        // Binary value with alarm values.
        public SubColumnsValue(bool isBinaryValue, string dataColumnVariableBinary,
            string subcolumnTitleAlarm1, string dataColumnVariableAlarm1,
            string subcolumnTitleAlarm2, string dataColumnVariableAlarm2)
            : base(3)
        {
            SubColumnType binaryType = isBinaryValue ? SubColumnType.BinaryValue : SubColumnType.BinaryTitle;
            // Only with alarms does the binary subcolumn get the resource title.
            ElementArray[0] = new SubColumn(binaryType, titleBinary, 0, dataColumnVariableBinary);
            ElementArray[1] = new SubColumn(SubColumnType.Alarm1, subcolumnTitleAlarm1, 0, dataColumnVariableAlarm1);
            ElementArray[2] = new SubColumn(SubColumnType.Alarm2, subcolumnTitleAlarm2, 0, dataColumnVariableAlarm2);
        }
    }
}

/*
 * Builds the main columns of a table of values from a DataTable. Each column with a "Title"
 * extended property starts a main column, and its name sets the main column type. Neighbouring
 * columns at fixed offsets supply the alarm and minimum/maximum subcolumns. ConfigAlarms decides
 * whether alarm subcolumns are added and what titles they get. Titled columns of any type other
 * than DateTime, Measured, Average, BinaryTitle or BinaryValue are skipped. The surviving main
 * columns end up in ElementArray, which the base class walks through Related.
 */
using System;
using System.Collections.Generic;
using System.Data;

using Melvitia.Reports.Settings;

namespace Melvitia.Reports.Helpers.Tables
{
    /// <summary>
    /// Processes the values related main columns.
    /// </summary>
    class MainColumnsValues : MainColumns
    {
        /// <summary>
        /// Data tabel contains columns: Date, Time, Measured, Alarm1, Alarm2;
        /// Date, Time, Average, MinMaxState, Minimum, Maximum.
        /// </summary>
        public MainColumnsValues(ConfigAlarms configAlarms, DataTable valuesDataTable)
        {
            // Holds the indices of titled columns. The appended Columns.Count entry is never read,
            // because mainColCount subtracts it again: with titles at 0 and 2 in a six-column
            // table the list is [0, 2, 6] and mainColCount is 2.
            List<int> valColIndexList = new List<int>();

            // Finds all data-table columns with "Title" in the extended properties.
            for (int i = 0; i < valuesDataTable.Columns.Count; i++)
            {
                if (valuesDataTable.Columns[i].ExtendedProperties.ContainsKey("Title"))
                    valColIndexList.Add(i);
            }
            // Adds the last virtual column index.
            valColIndexList.Add(valuesDataTable.Columns.Count);

            // Extracts the count of fields per record.
            int mainColCount = valColIndexList.Count - 1;
            // Creates the temporary array for fields per record.
            MainColumn[] mainColArray = new MainColumn[mainColCount];

            // Extracts the name of data-table.
            string dataTableName = valuesDataTable.TableName;

            // Counts only the main columns actually created. It can end below mainColCount when
            // titled columns of other types are skipped, which is why the array is trimmed after
            // the loop.
            int mainCurrCol = 0;

            for (int mainIndex = 0; mainIndex < mainColCount; mainIndex++)
            {
                int valColIndex = valColIndexList[mainIndex];

                DataColumn valColumn = valuesDataTable.Columns[valColIndex];
                string valColVar = GetDataColumnVariable(valColumn, dataTableName);
                string valColTitle = GetDataColumnTitle(valColumn);
                // Falls back to 0 when the "Decimals" property is missing or not an integer.
                int valColDecimals = GetDataColumnDecimals(valColumn);
                // The type comes from the column name up to its last underscore, so "Measured_3"
                // gives Measured. A name with no match gives None, and the column then creates no
                // main column.
                MainColumnType mainColType = ColumnNamer.GetMainColumnType(valColumn.ColumnName);

                // Time/date column.
                if (mainColType == MainColumnType.DateTime)
                {
                    SubColumnsDateTime subColumnsTime = new SubColumnsDateTime(valColVar);
                    mainColArray[mainCurrCol++] = new MainColumn(mainColType, valColTitle, subColumnsTime);
                }
                // Measurement column.
                else if (mainColType == MainColumnType.Measured)
                {
                    // With alarm values (column+1: alarm1 value; column+2: alarm2 value).
                    if (configAlarms.Enabled)
                    {
                        // Both titles stay empty unless EnabledHeaderTitles is set.
                        string alarm1Title, alarm2Title;
                        GetAlarmTitles(configAlarms, out alarm1Title, out alarm2Title);

                        // Expects the two alarm columns to follow the measured column directly, at
                        // +1 and +2. If the table ends before them, the column indexer throws.
                        string alarm1ColVar = GetDataColumnVariable(valuesDataTable.Columns[valColIndex + 1], dataTableName);
                        string alarm2ColVar = GetDataColumnVariable(valuesDataTable.Columns[valColIndex + 2], dataTableName);

                        SubColumnsValue subColumnsValue = new SubColumnsValue(valColDecimals, valColVar, alarm1Title, alarm1ColVar, alarm2Title, alarm2ColVar);
                        mainColArray[mainCurrCol++] = new MainColumn(mainColType, valColTitle, subColumnsValue);
                    }
                    // Without alarm values.
                    else
                    {
                        SubColumnsValue subColumnsValue = new SubColumnsValue(valColDecimals, valColVar);
                        mainColArray[mainCurrCol++] = new MainColumn(mainColType, valColTitle, subColumnsValue);
                    }
                }
                // Average column.
                else if (mainColType == MainColumnType.Average)
                {
                    // Minimum and maximum are read at +3 and +4 whether or not alarms are enabled.
                    // The table therefore keeps two slots between the average column and the
                    // minimum column in both cases.
                    DataColumn minColumn = valuesDataTable.Columns[valColIndex + 3];
                    string minColVar = GetDataColumnVariable(minColumn, dataTableName);
                    int minColDecimals = GetDataColumnDecimals(minColumn);

                    DataColumn maxColumn = valuesDataTable.Columns[valColIndex + 4];
                    string maxColVar = GetDataColumnVariable(maxColumn, dataTableName);
                    int maxColDecimals = GetDataColumnDecimals(maxColumn);

                    // With alarm values (column+1: alarm1 value; column+2: alarm2 value;
                    // column+3: minimum value; column+4: maximum value).
                    if (configAlarms.Enabled)
                    {
                        string alarm1Title, alarm2Title;
                        GetAlarmTitles(configAlarms, out alarm1Title, out alarm2Title);

                        string alarm1ColVar = GetDataColumnVariable(valuesDataTable.Columns[valColIndex + 1], dataTableName);
                        string alarm2ColVar = GetDataColumnVariable(valuesDataTable.Columns[valColIndex + 2], dataTableName);

                        // SubColumnsValue places the alarm subcolumns between average and minimum,
                        // matching the +1..+4 order of the data columns.
                        SubColumnsValue subColumnsValue = new SubColumnsValue(valColDecimals, valColVar, minColDecimals, minColVar, maxColDecimals, maxColVar, alarm1Title, alarm1ColVar, alarm2Title, alarm2ColVar);
                        mainColArray[mainCurrCol++] = new MainColumn(mainColType, valColTitle, subColumnsValue);
                    }
                    // Without alarm values.
                    else
                    {
                        SubColumnsValue subColumnsValue = new SubColumnsValue(valColDecimals, valColVar, minColDecimals, minColVar, maxColDecimals, maxColVar);
                        mainColArray[mainCurrCol++] = new MainColumn(mainColType, valColTitle, subColumnsValue);
                    }
                }
                // Binary value column.
                else if (mainColType == MainColumnType.BinaryTitle || mainColType == MainColumnType.BinaryValue)
                {
                    // BinaryTitle and BinaryValue use the same layout; this flag only tells
                    // SubColumnsValue which subcolumn type to create.
                    bool isBinaryValue = (mainColType == MainColumnType.BinaryValue);

                    // With alarm values (column+1: alarm1 value; column+2: alarm2 value).
                    if (configAlarms.Enabled)
                    {
                        string alarm1Title, alarm2Title;
                        GetAlarmTitles(configAlarms, out alarm1Title, out alarm2Title);

                        string alarm1ColVar = GetDataColumnVariable(valuesDataTable.Columns[valColIndex + 1], dataTableName);
                        string alarm2ColVar = GetDataColumnVariable(valuesDataTable.Columns[valColIndex + 2], dataTableName);

                        SubColumnsValue subColumnsValue = new SubColumnsValue(isBinaryValue, valColVar, alarm1Title, alarm1ColVar, alarm2Title, alarm2ColVar);
                        mainColArray[mainCurrCol++] = new MainColumn(mainColType, valColTitle, subColumnsValue);
                    }
                    // Without alarm values.
                    else
                    {
                        SubColumnsValue subColumnsValue = new SubColumnsValue(isBinaryValue, valColVar);
                        mainColArray[mainCurrCol++] = new MainColumn(mainColType, valColTitle, subColumnsValue);
                    }
                }
            }

            // Initialization with size used by MainColumns.
            ElementArray = new MainColumn[mainCurrCol];
            // Copies the temporary array to MainColumns field.
            Array.Copy(mainColArray, ElementArray, mainCurrCol);
        }
    }
}

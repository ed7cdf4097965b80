using System;
using System.Collections.Generic;
using System.Data;

namespace Melvitia.Reports.Helpers.Tables
{
    /// <summary>
    /// Processes the states related main columns.
    /// </summary>
    class MainColumnsStates : MainColumns
    {
        /// <summary>
        /// Data tabel contains columns: Date, Time, State, Action.
        /// </summary>
        public MainColumnsStates(DataTable statesDataTable)
        {
            List<int> stateColIndexList = new List<int>();

            // Finds all data-table columns with "Title" in the extended properties.
            for (int i = 0; i < statesDataTable.Columns.Count; i++)
            {
                if (statesDataTable.Columns[i].ExtendedProperties.ContainsKey("Title"))
                    stateColIndexList.Add(i);
            }
            // Adds the last virtual column index.
            stateColIndexList.Add(statesDataTable.Columns.Count);

            // Extracts the count of fields per record.
            int mainColCount = stateColIndexList.Count - 1;
            // Creates the temporary array for fields per record.
            MainColumn[] mainColArray = new MainColumn[mainColCount];

            // Extracts the name of data-table.
            string dataTableName = statesDataTable.TableName;

            int mainCurrCol = 0;

            for (int mainIndex = 0; mainIndex < mainColCount; mainIndex++)
            {
                int stateColIndex = stateColIndexList[mainIndex];

                DataColumn stateColumn = statesDataTable.Columns[stateColIndex];
                string stateColVar = GetDataColumnVariable(stateColumn, dataTableName);
                string stateColTitle = GetDataColumnTitle(stateColumn);
                MainColumnType mainColType = ColumnNamer.GetMainColumnType(stateColumn.ColumnName);

                // Time/date column.
                if (mainColType == MainColumnType.DateTime)
                {
                    SubColumnsDateTime subColumnsTime = new SubColumnsDateTime(stateColVar);
                    mainColArray[mainCurrCol++] = new MainColumn(mainColType, stateColTitle, subColumnsTime);
                }
                // State column.
                else if (mainColType == MainColumnType.State)
                {
                    SubColumnsState subColumnsState = new SubColumnsState(stateColVar);
                    mainColArray[mainCurrCol++] = new MainColumn(mainColType, stateColTitle, subColumnsState);
                }
                // Action column.
                else if (mainColType == MainColumnType.Action)
                {
                    SubColumnsAction subColumnsAction = new SubColumnsAction(stateColVar);
                    mainColArray[mainCurrCol++] = new MainColumn(mainColType, stateColTitle, subColumnsAction);
                }
            }

            // Initialization with size used by MainColumns.
            ElementArray = new MainColumn[mainCurrCol];
            // Copies the temporary array to MainColumns field.
            Array.Copy(mainColArray, ElementArray, mainCurrCol);
        }
    }
}

using System.Data;

using Melvitia.Reports.Settings;

namespace Melvitia.Reports.Helpers.Tables
{
    /// <summary>
    /// Base class for main columns classes (values/states etc).
    /// </summary>
    abstract class MainColumns : Elements<MainColumn>
    {
        // Values of related parameters of class instance.
        public MainColumnsRelated Related;


        // Returns the expression of the data table column variable.
        protected static string GetDataColumnVariable(DataColumn dataColumn, string dataTableName)
        {
            return string.Format("[{0}.{1}]", dataTableName, dataColumn.ColumnName);
        }

        // Returns the expression of the data table column title.
        protected static string GetDataColumnTitle(DataColumn dataColumn)
        {
            if (!dataColumn.ExtendedProperties.ContainsKey("Title"))
                return string.Empty;

            return dataColumn.ExtendedProperties["Title"].ToString();
        }

        // Returns the number of decimals of the data table column.
        protected static int GetDataColumnDecimals(DataColumn dataColumn)
        {
            int decimals;

            if (dataColumn.ExtendedProperties.ContainsKey("Decimals"))
            {
                if (int.TryParse(dataColumn.ExtendedProperties["Decimals"].ToString(), out decimals))
                    return decimals;
            }

            return 0;
        }

        // Returns the functional title, containing the alarm titles of the subcolumns.
        protected static void GetAlarmTitles(ConfigAlarms configAlarms, out string alarm1Title, out string alarm2Title)
        {
            if (configAlarms.EnabledHeaderTitles)
            {
                alarm1Title = configAlarms.HeaderAlarm1Title;
                alarm2Title = configAlarms.HeaderAlarm2Title;
            }
            else
            {
                alarm1Title = string.Empty;
                alarm2Title = string.Empty;
            }
        }


        // Defaukt main column expression.
        static readonly MainColumn nonActiveMainColumn = new MainColumn(MainColumnType.None, string.Empty, new SubColumnsEmpty());

        /// <summary>Returns the expression for the next not active main column.</summary>
        protected override MainColumn NonActiveElement { get { return nonActiveMainColumn; } }


        // Default constructor with initialization of the related parameters.
        public MainColumns()
        {
            Related = new MainColumnsRelated(this);
        }


        /// <summary>
        /// The class, containing related parameters.
        /// </summary>
        public struct MainColumnsRelated
        {
            // Related class instance.
            MainColumns mainColumns;


            /// <summary>Returns the count of all subcolumns in main columns.</summary>
            public int Count
            {
                get
                {
                    int count = 0;

                    for (int i = 0; i < mainColumns.ElementArray.Length; i++)
                        count += mainColumns.ElementArray[i].SubColumns.Count;

                    return count;
                }
            }


            // Constructor with initialization of the related parameters.
            public MainColumnsRelated(MainColumns mainColumns)
            {
                this.mainColumns = mainColumns;
            }


            /// <summary>Makes the first subcolumn of the first main column to active one..</summary>
            public void ActivateFirst()
            {
                mainColumns.ActivateFirst();
                mainColumns.Active.SubColumns.ActivateFirst();
            }

            /// <summary>Makes the next subcolumn of the next main column to active one.</summary>
            public void ActivateNext()
            {
                mainColumns.Active.SubColumns.ActivateNext();

                if (!mainColumns.Active.SubColumns.IsActive)
                {
                    bool subcolumnIsNotActive;

                    do
                    {
                        mainColumns.ActivateNext();

                        if (mainColumns.IsActive)
                        {
                            mainColumns.Active.SubColumns.ActivateFirst();
                            subcolumnIsNotActive = !mainColumns.Active.SubColumns.IsActive;
                        }
                        else
                            subcolumnIsNotActive = false;
                    } while (subcolumnIsNotActive);
                }
            }

            /// <summary>Deactivates the column and subcolumn.</summary>
            public void Deactivate()
            {
                mainColumns.Active.SubColumns.Deactivate();
                mainColumns.Deactivate();
            }
        }
    }
}

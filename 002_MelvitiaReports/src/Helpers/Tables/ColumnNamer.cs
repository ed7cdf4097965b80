using System.Collections.Generic;
using System.Text;

namespace Melvitia.Reports.Helpers.Tables
{
    /// <summary>
    /// Provides conversion methods for column names and types.
    /// </summary>
    static class ColumnNamer
    {
        // Default main column names (as dictionary).
        private static readonly Dictionary<MainColumnType, string> mcNames =
            new Dictionary<MainColumnType, string>
        {
            // Main column type None
            {
                MainColumnType.None,
                MainColumnType.None.ToString()
            },
            // Main column type DateTime
            {
                MainColumnType.DateTime,
                MainColumnType.DateTime.ToString()
            },
            // Main column type State
            {
                MainColumnType.State,
                MainColumnType.State.ToString()
            },
            // Main column type Action
            {
                MainColumnType.Action,
                MainColumnType.Action.ToString()
            },
            // Main column type Measured
            {
                MainColumnType.Measured,
                MainColumnType.Measured.ToString()
            },
            // Main column type Average
            {
                MainColumnType.Average,
                MainColumnType.Average.ToString()
            },
            // Main column type Binary title
            {
                MainColumnType.BinaryTitle,
                MainColumnType.BinaryTitle.ToString()
            },
            // Main column type Binary value
            {
                MainColumnType.BinaryValue,
                MainColumnType.BinaryValue.ToString()
            }
        };

        // Main column types (as dictionary).
        private static readonly Dictionary<string, MainColumnType> mcTypes =
            new Dictionary<string, MainColumnType>();

        // Default subcolumn names (as dictionary).
        private static readonly Dictionary<SubColumnType, string> scNames =
            new Dictionary<SubColumnType, string>
        {
            // Subcolumn type None
            {
                SubColumnType.None,
                SubColumnType.None.ToString()
            },
            // Subcolumn type DateTime
            {
                SubColumnType.DateTime,
                SubColumnType.DateTime.ToString()
            },
            // Subcolumn type State
            {
                SubColumnType.State,
                SubColumnType.State.ToString()
            },
            // Subcolumn type Action
            {
                SubColumnType.Action,
                SubColumnType.Action.ToString()
            },
            // Subcolumn type Measured
            {
                SubColumnType.Measured,
                SubColumnType.Measured.ToString()
            },
            // Subcolumn type Average
            {
                SubColumnType.Average,
                SubColumnType.Average.ToString()
            },
            // Subcolumn type Binary title
            {
                SubColumnType.BinaryTitle,
                SubColumnType.BinaryTitle.ToString()
            },
            // Subcolumn type Binary value
            {
                SubColumnType.BinaryValue,
                SubColumnType.BinaryValue.ToString()
            },
            // Subcolumn type Alarm 1
            {
                SubColumnType.Alarm1,
                SubColumnType.Alarm1.ToString()
            },
            // Subcolumn type Alarm 2
            {
                SubColumnType.Alarm2,
                SubColumnType.Alarm2.ToString()
            },
            // Subcolumn type Minimum
            {
                SubColumnType.Minimum,
                SubColumnType.Minimum.ToString()
            },
            // Subcolumn type Maximum
            {
                SubColumnType.Maximum,
                SubColumnType.Maximum.ToString()
            }
        };

        // Subcolumn types (as dictionary).
        private static readonly Dictionary<string, SubColumnType> scTypes =
            new Dictionary<string, SubColumnType>();


        // Gets the name of the element.
        private static string GetName<T>(Dictionary<T, string> names, string defaultBaseName, T type, int order)
        {
            string baseName = defaultBaseName;
            names.TryGetValue(type, out baseName);
            StringBuilder sb = new StringBuilder(baseName);
            sb.Append('_');
            sb.Append(order);
            return sb.ToString();
        }

        // Gets the type of the element.
        private static T GetType<T>(Dictionary<string, T> types, T defaultType, string name)
        {
            int index = name.LastIndexOf('_');
            string baseName = (index < 0) ? name : name.Substring(0, index);
            T type = defaultType;
            types.TryGetValue(baseName, out type);
            return type;
        }


        // Static constructor.
        static ColumnNamer()
        {
            foreach (KeyValuePair<MainColumnType, string> pair in mcNames)
                mcTypes.Add(pair.Value, pair.Key);

            foreach (KeyValuePair<SubColumnType, string> pair in scNames)
                scTypes.Add(pair.Value, pair.Key);
        }


        /// <summary>Returns the name of the main column of specified type at the given order.</summary>
        /// <param name="type">Type of the main column.</param>
        /// <param name="order">Order of the main column.</param>
        /// <returns>Name of the main column.</returns>
        public static string GetMainColumnName(MainColumnType type, int order)
        {
            return GetName(mcNames, mcNames[MainColumnType.None], type, order);
        }

        /// <summary>Returns the type of the main column with the specified name.</summary>
        /// <param name="name">Name of the main column.</param>
        /// <returns>Type of the main column.</returns>
        public static MainColumnType GetMainColumnType(string name)
        {
            return GetType(mcTypes, MainColumnType.None, name);
        }

        /// <summary>Returns the name of the subcolumn of specified type at the given order.</summary>
        /// <param name="type">Type of the subcolumn.</param>
        /// <param name="order">Order of the subcolumn.</param>
        /// <returns>Name of the subcolumn.</returns>
        public static string GetSubColumnName(SubColumnType type, int order)
        {
            return GetName(scNames, scNames[SubColumnType.None], type, order);
        }

        /// <summary>Returns the type of the subcolumn with the specified name.</summary>
        /// <param name="name">Name of the subcolumn.</param>
        /// <returns>Type of the subcolumn.</returns>
        public static SubColumnType GetSubColumnType(string name)
        {
            return GetType(scTypes, SubColumnType.None, name);
        }
    }
}

namespace Melvitia.Reports.Helpers.Tables
{
    /// <summary>
    /// The main column data structure.
    /// </summary>
    struct MainColumn
    {
        // Type of main column.
        public readonly MainColumnType Type;
        // Title on the column head.
        public readonly string Title;
        // Subcolumns of the main column.
        public readonly SubColumns SubColumns;


        // Constructor with initialization of the fields with specified values.
        public MainColumn(MainColumnType type, string title, SubColumns subColumns)
        {
            Type = type;
            Title = title;
            SubColumns = subColumns;
        }
    }
}

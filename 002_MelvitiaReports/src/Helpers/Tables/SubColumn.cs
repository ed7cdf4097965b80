namespace Melvitia.Reports.Helpers.Tables
{
    /// <summary>
    /// The subcolumn data structure.
    /// </summary>
    struct SubColumn
    {
        // Type of subcolumn.
        public readonly SubColumnType Type;
        // Title on the column head.
        public readonly string Title;
        // Number of decimals for number values.
        public readonly int Decimals;
        // Formula path to the column in bracket form.
        public readonly string Variable;


        // Constructor with initialization of the fields with specified values.
        public SubColumn(SubColumnType type, string title, int decimals, string variable)
        {
            Type = type;
            Title = title;
            Decimals = decimals;
            Variable = variable;
        }
    }
}

namespace Melvitia.Reports.Helpers.Tables
{
    /// <summary>
    /// Subcolumns without any element.
    /// </summary>
    class SubColumnsEmpty : SubColumns
    {
        // Default constructor.
        public SubColumnsEmpty()
            : base(0)
        {
        }
    }
}

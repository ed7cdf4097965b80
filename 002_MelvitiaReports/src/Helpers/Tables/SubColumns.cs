using Melvitia.Reports.Helpers.Tables;

namespace Melvitia.Reports.Helpers.Tables
{
    /// <summary>
    /// Base class for subcolumns classes (values/states etc).
    /// </summary>
    abstract class SubColumns : Elements<SubColumn>
    {
        // Defaukt subcolumn expression.
        static readonly SubColumn nonActiveSubColumn = new SubColumn(SubColumnType.None, string.Empty, 0, string.Empty);

        /// <summary>Returns the expression for the next not active subcolumn.</summary>
        protected override SubColumn NonActiveElement { get { return nonActiveSubColumn; } }


        // Constructor with initialization of the element array with the specified length.
        public SubColumns(int count)
            : base(count)
        {
        }
    }
}

// Stand-in for FastReport .NET (commercial report engine, served by no registry): tables whose rows
// are printed as text lines, by themselves or row by row from a ManualBuild handler.
using System;
using System.Collections.Generic;
using FastReport.Utils;

namespace FastReport.Table
{
    /// <summary>How a table too wide for the page is continued; the stand-in keeps the value only.</summary>
    public enum TableLayout { AcrossThenDown, Wrapped }

    /// <summary>
    /// A grid of cells. While the report prepares, each printed row becomes one text line of its
    /// cells' texts; without a ManualBuild handler every row prints once, in order.
    /// </summary>
    public class TableObject : ReportComponentBase
    {
        private readonly ObjectCollection<TableColumn> columns;
        private readonly ObjectCollection<TableRow> rows;
        private int printRow;
        internal List<string[]> PrintedRows;

        /// <summary>Creates an empty table.</summary>
        public TableObject()
        {
            columns = new ObjectCollection<TableColumn>(this);
            rows = new ObjectCollection<TableRow>(this);
        }

        /// <summary>Columns.</summary>
        public ObjectCollection<TableColumn> Columns { get { return columns; } }
        /// <summary>Rows.</summary>
        public ObjectCollection<TableRow> Rows { get { return rows; } }
        /// <summary>Columns, then rows.</summary>
        public List<Base> ChildObjects
        {
            get
            {
                List<Base> list = new List<Base>(columns);
                list.AddRange(rows);
                return list;
            }
        }

        /// <summary>Number of columns; every row gets one cell per column.</summary>
        public int ColumnCount
        {
            get { return columns.Count; }
            set
            {
                while (columns.Count < value) columns.Add(new TableColumn());
                while (columns.Count > value) columns.RemoveAt(columns.Count - 1);
                foreach (TableRow row in rows) row.Resize(value);
            }
        }

        /// <summary>Number of rows.</summary>
        public int RowCount
        {
            get { return rows.Count; }
            set
            {
                while (rows.Count < value)
                {
                    TableRow row = new TableRow();
                    row.Resize(columns.Count);
                    rows.Add(row);
                }
                while (rows.Count > value) rows.RemoveAt(rows.Count - 1);
            }
        }

        /// <summary>Sum of the column widths.</summary>
        public override float Width
        {
            get
            {
                float width = 0;
                foreach (TableColumn column in columns) width += column.Width;
                return width;
            }
        }

        /// <summary>Sum of the row heights.</summary>
        public override float Height
        {
            get
            {
                float height = 0;
                foreach (TableRow row in rows) height += row.Height;
                return height;
            }
        }

        /// <summary>Header columns repeated on continued parts.</summary>
        public int FixedColumns { get; set; }
        /// <summary>Header rows repeated on continued parts.</summary>
        public int FixedRows { get; set; }
        /// <summary>Whether spanned cells widen their columns.</summary>
        public bool AdjustSpannedCellsWidth { get; set; }
        /// <summary>Continuation layout.</summary>
        public TableLayout Layout { get; set; }
        /// <summary>Gap between continued parts.</summary>
        public float WrappedGap { get; set; }
        /// <summary>Whether header rows repeat on continued parts.</summary>
        public bool RepeatHeaders { get; set; }

        /// <summary>Raised at print time instead of printing all rows; call PrintRow and PrintColumns in it.</summary>
        public event EventHandler ManualBuild;

        /// <summary>Chooses the template row the next PrintColumns prints.</summary>
        public void PrintRow(int index)
        {
            printRow = index;
        }

        /// <summary>Prints the chosen row: fills each cell's expressions, raises its AfterData and keeps the texts.</summary>
        public void PrintColumns()
        {
            TableRow row = rows[printRow];
            string[] texts = new string[row.Cells.Count];
            for (int i = 0; i < texts.Length; i++)
            {
                texts[i] = Report.Engine.Evaluate(row.Cells[i]);
                row.Cells[i].OnAfterData();
            }
            PrintedRows.Add(texts);
        }

        internal void Build()
        {
            PrintedRows = new List<string[]>();
            if (ManualBuild != null)
            {
                ManualBuild(this, EventArgs.Empty);
                return;
            }
            for (int i = 0; i < rows.Count; i++)
            {
                PrintRow(i);
                PrintColumns();
            }
        }
    }

    /// <summary>A table row holding one cell per column.</summary>
    public class TableRow : ComponentBase
    {
        private readonly ObjectCollection<TableCell> cells;

        /// <summary>Creates an empty row 0.5 cm high.</summary>
        public TableRow()
        {
            cells = new ObjectCollection<TableCell>(this);
            Height = 0.5f * Units.Centimeters;
        }

        internal ObjectCollection<TableCell> Cells { get { return cells; } }
        /// <summary>The cells.</summary>
        public List<Base> ChildObjects { get { return new List<Base>(cells); } }
        /// <summary>Whether the height follows the contents.</summary>
        public bool AutoSize { get; set; }
        /// <summary>Largest height.</summary>
        public float MaxHeight { get; set; }

        internal void Resize(int count)
        {
            while (cells.Count < count) cells.Add(new TableCell());
            while (cells.Count > count) cells.RemoveAt(cells.Count - 1);
        }
    }

    /// <summary>A table column.</summary>
    public class TableColumn : ComponentBase
    {
        /// <summary>Creates a column 2.5 cm wide.</summary>
        public TableColumn()
        {
            Width = 2.5f * Units.Centimeters;
        }

        /// <summary>Whether the width follows the contents.</summary>
        public bool AutoSize { get; set; }
        /// <summary>Largest width.</summary>
        public float MaxWidth { get; set; }
    }

    /// <summary>A table cell: a text object spanning one or more rows and columns.</summary>
    public class TableCell : TextObject
    {
        private int colSpan = 1;
        private int rowSpan = 1;

        /// <summary>Columns the cell spans.</summary>
        public int ColSpan { get { return colSpan; } set { colSpan = value; } }
        /// <summary>Rows the cell spans.</summary>
        public int RowSpan { get { return rowSpan; } set { rowSpan = value; } }
    }
}

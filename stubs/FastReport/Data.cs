// Stand-in for FastReport .NET (commercial report engine, served by no registry): a data source over
// a registered DataTable or list, walked row by row.
using System.Collections;
using System.Collections.Generic;
using System.Data;

namespace FastReport.Data
{
    /// <summary>
    /// Rows of a registered DataTable (its DataRows) or IEnumerable (its items), with a current
    /// row. The rows are read again at each Init, so data changed between preparations shows.
    /// </summary>
    public class DataSourceBase
    {
        private object data;
        private List<object> rows;
        private int position;

        internal DataSourceBase(string name, object data)
        {
            Name = name;
            this.data = data;
        }

        /// <summary>Name the source is registered (or bound) under.</summary>
        public string Name { get; private set; }
        /// <summary>Whether the source is in use by the report.</summary>
        public bool Enabled { get; set; }
        /// <summary>Index of the current row.</summary>
        public int CurrentRowNo { get { return position; } }
        /// <summary>Whether the current row exists.</summary>
        public bool HasMoreRows { get { return position < Rows.Count; } }

        /// <summary>Rereads the rows and goes to the first one.</summary>
        public void Init()
        {
            rows = null;
            position = 0;
        }

        /// <summary>Goes to the next row.</summary>
        public void Next()
        {
            position++;
        }

        internal object CurrentRow { get { return position < Rows.Count ? Rows[position] : null; } }

        internal object Data
        {
            set
            {
                data = value;
                Init();
            }
        }

        private List<object> Rows
        {
            get
            {
                if (rows == null)
                {
                    rows = new List<object>();
                    IEnumerable items = data is DataTable ? (data as DataTable).Rows : data as IEnumerable;
                    if (items != null)
                    {
                        foreach (object item in items) rows.Add(item);
                    }
                }
                return rows;
            }
        }
    }
}

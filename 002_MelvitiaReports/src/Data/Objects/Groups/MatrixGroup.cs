/*
 * Gives a named group a DataTable for a vertical grid. CreateMatrix creates a table named "Matrix"
 * and adds three ValueItem columns: a row header, a column header and the cell value. Each row
 * therefore holds one cell of the grid.
 */
using System.Data;
using Melvitia.Reports.Data.Objects.Items;

namespace Melvitia.Reports.Data.Objects.Groups
{
	//	base for vertical grid view
	public class MatrixGroup<T> : NamedGroup<T> where T : Items.BaseItem
	{
		//	matrix
		public DataTable Matrix
		{
			get;
			private set;
		}

		public MatrixGroup(string name) : base(name)
		{
		}

		protected virtual void CreateMatrix()
		{
			//	create vertical matrix
			if (Matrix == null)
			{
				Matrix = new DataTable("Matrix");
			}
			else
			{
				Matrix.Clear();
			}

			DataColumn clm;

			clm = new DataColumn("VertHeader", typeof(ValueItem));
			clm.Caption = "VertHeader";
			Matrix.Columns.Add(clm);

			clm = new DataColumn("HorzHeader", typeof(ValueItem));
			clm.Caption = "HorzHeader";
			Matrix.Columns.Add(clm);

			clm = new DataColumn("Values", typeof(ValueItem));
			clm.Caption = "Values";
			Matrix.Columns.Add(clm);
		}
	}
}

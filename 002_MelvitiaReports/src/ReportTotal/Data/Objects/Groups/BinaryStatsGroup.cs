/*
 * Lays out three binary state groups as a matrix of labelled cells, after the base class has set
 * up the matrix. Each state group's first item gives the row header; every other item of the group
 * becomes one matrix row holding its label and value.
 */
using System.Data;

using Melvitia.Reports.Data.Objects;
using Melvitia.Reports.Data.Objects.Groups;

namespace Melvitia.Reports.ReportTotal.Data.Objects.Groups
{
    public class BinaryStatsGroup : MatrixGroup<BinaryStateGroup>
    {
        private static readonly string NAME_GROUP = Resources.StrLocal.FixReportsTotalGrpChStats;

        protected override void CreateMatrix()
        {
            base.CreateMatrix();

            for (int bsIndex = 0; bsIndex < Items.Count; bsIndex++)
            {
                // Item 0 of a BinaryStateGroup is State, since its constructor adds State first.
                var refHeader = Items[bsIndex].Items[0];

                // Starts at 1 so State is not repeated as a column; Duration and ChangesCount give
                // two rows per state.
                for (int colIndex = 1; colIndex < Items[bsIndex].Items.Count; colIndex++)
                {
                    var grpColumn = Items[bsIndex].Items[colIndex];

                    DataRow dataRow = Matrix.NewRow();
                    dataRow["VertHeader"] = refHeader.RefValue;
                    dataRow["HorzHeader"] = grpColumn.RefLabel;
                    dataRow["Values"] = grpColumn.RefValue;
                    Matrix.Rows.Add(dataRow);
                }
            }
        }

        /// <summary>
        /// Adds the BinaryStates to this group.
        /// </summary>
        public readonly BinaryStateGroup[] States;

        /// <summary>
        /// Constructs a new instance of this group.
        /// </summary>
        public BinaryStatsGroup()
            : base(NAME_GROUP)
        {
            // Three states, the same count as the analyser's binary state array.
            States = new BinaryStateGroup[3];

            States[0] = new BinaryStateGroup();
            AddChild(States[0]);
            States[1] = new BinaryStateGroup();
            AddChild(States[1]);
            States[2] = new BinaryStateGroup();
            AddChild(States[2]);

            // Called after the children are added, so the loop finds all three groups and adds six
            // rows.
            CreateMatrix();
        }
    }
}

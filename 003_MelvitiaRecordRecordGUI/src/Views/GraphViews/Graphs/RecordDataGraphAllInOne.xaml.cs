using System.Windows.Controls;
using Melvitia.Record.RecordGUI.ViewModels.GraphViewModels.Graphs;

namespace Melvitia.Record.RecordGUI.Views.GraphViews.Graphs
{
    /// <summary>
    /// All-in-one graph of a record, with its settings, help and print panels.
    /// </summary>
    public partial class RecordDataGraphAllInOne : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RecordDataGraphAllInOne" /> class;
        /// its view model gets the chart to print and export.
        /// </summary>
        public RecordDataGraphAllInOne()
        {
            InitializeComponent();
            DataContextChanged += (s, e) =>
            {
                if (e.NewValue is AllInOneViewModel)
                {
                    ((AllInOneViewModel)e.NewValue).ChartView = chart;
                }
            };
        }
    }
}

using System.Windows.Controls;
using System;
using System.Linq;

namespace Melvitia.Display.Views.Graphs
{
    /// <summary>
    /// Interaction logic for GraphAllInOneBinarWrap.xaml
    /// </summary>
    public partial class GraphAllInOneBinarWrap : UserControl, IDisposable
    {
        public GraphBinarView Graph => graph;
        private GraphBinarView graph = new GraphBinarView();

        /// <summary>
        /// Initializes a new instance of the <see cref="GraphAllInOneBinarWrap"/> class.
        /// </summary>
        public GraphAllInOneBinarWrap()
        {
            InitializeComponent();
            grid.Children.Insert(0, graph);
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            var listSeriesValue = graph.AllInOneBinarChart.RenderableSeries.ToList();
            for (int i = 0; i < listSeriesValue.Count; i++)
            {
                ((Abt.Controls.SciChart.Model.DataSeries.XyDataSeries<DateTime, double>)listSeriesValue[i].DataSeries).Clear();
            }
            grid.Children.Remove(graph);
            graph.AllInOneBinarChart.Dispose();
            graph = null;
        }

    }
}

using System.Windows.Controls;
using System;
using System.Linq;

namespace Melvitia.Display.Views.Graphs
{
    /// <summary>
    /// Interaction logic for GraphAllInOneAnalogWrap.xaml
    /// </summary>
    public partial class GraphAllInOneAnalogWrap : UserControl, IDisposable
    {
        public GraphAnalogView Graph => graph;
        private GraphAnalogView graph = new GraphAnalogView();
        
        /// <summary>
        /// Initializes a new instance of the <see cref="GraphAllInOneAnalogWrap"/> class.
        /// </summary>
        public GraphAllInOneAnalogWrap()
        {
            InitializeComponent();
            grid.Children.Insert(0, graph);
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            var listSeriesValue = graph.AllInOneAnalogChart.RenderableSeries.ToList();
            for (int i = 0; i < listSeriesValue.Count; i++)
            {
                ((Abt.Controls.SciChart.Model.DataSeries.XyDataSeries<DateTime, double>)listSeriesValue[i].DataSeries).Clear();
            }
            grid.Children.Remove(graph);
            graph.AllInOneAnalogChart.Dispose();
            graph = null;
        }

    }
}

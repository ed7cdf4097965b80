using System.Windows.Controls;
using System;
using System.Linq;

namespace Melvitia.Display.Views.Graphs
{
    /// <summary>
    /// Interaction logic for GraphItemByChannelWrap.xaml
    /// </summary>
    public partial class GraphItemByChannelWrap : UserControl, IDisposable
    {
        public GraphItemByChannelView Graph => graph;
        private GraphItemByChannelView graph = new GraphItemByChannelView();

        /// <summary>
        /// Initializes a new instance of the <see cref="GraphItemByChannelWrap"/> class.
        /// </summary>
        public GraphItemByChannelWrap()
        {
            InitializeComponent();
            grid.Children.Insert(0, graph);
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            var listSeriesValue = graph.ChartItem.RenderableSeries.ToList();
            for (int i = 0; i < listSeriesValue.Count; i++)
            {
                if (listSeriesValue[i].DataSeries != null)
                    ((Abt.Controls.SciChart.Model.DataSeries.XyDataSeries<DateTime, double>) listSeriesValue[i].DataSeries).Clear();
            }
            grid.Children.Remove(graph);            
            graph.ChartItem.Dispose();
            graph = null;
        }
    }
}

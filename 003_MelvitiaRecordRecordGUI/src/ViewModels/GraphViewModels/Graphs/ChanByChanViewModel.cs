using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Melvitia.Record.RecordDataTypes.DataGridModels.Columns;
using Melvitia.Record.RecordGUI.Models;
using Melvitia.Record.RecordGUI.Resources;
using Melvitia.Reports.Objects;

namespace Melvitia.Record.RecordGUI.ViewModels.GraphViewModels.Graphs
{
    /// <summary>
    /// Graphs of the shown channels, one chart a channel.
    /// </summary>
    public class ChanByChanViewModel : RecordGraphViewModel
    {
        #region Constructors

        /// <summary>
        /// Creates the channel-by-channel graphs.
        /// </summary>
        /// <param name="recordData">The record.</param>
        /// <param name="graphSettingsData">Settings shared by the graphs.</param>
        /// <param name="mainDispatcher">Dispatcher of the user interface thread.</param>
        /// <param name="description">Description of the record, shown in the printed graphs.</param>
        /// <param name="series">The channels with their series.</param>
        public ChanByChanViewModel(RecordModel recordData, GraphSettingsData graphSettingsData, Dispatcher mainDispatcher, string description, List<KeyValuePair<Channel, SharedSeriesDataItem>> series)
            : base(recordData, graphSettingsData, mainDispatcher, description, series)
        {
        }

        #endregion Constructors

        #region Public methods

        /// <summary>
        /// Takes the images of the charts of the shown channels.
        /// </summary>
        /// <param name="view">The view of the graphs (<see cref="Views.GraphViews.Graphs.RecordDataGraphChanByChan"/>).</param>
        /// <returns>The image of each shown channel.</returns>
        public Dictionary<GraphItemViewModel, System.Drawing.Image> GetChartImages(UserControl view)
        {
            ItemsControl items = (ItemsControl)view.FindName("GraphItemsControl");
            Dictionary<GraphItemViewModel, System.Drawing.Image> images = new Dictionary<GraphItemViewModel, System.Drawing.Image>();
            foreach (GraphItemViewModel item in GraphItems)
            {
                FrameworkElement container = items.ItemContainerGenerator.ContainerFromItem(item) as FrameworkElement;
                if (container != null && container.ActualWidth > 0 && container.ActualHeight > 0)
                {
                    images.Add(item, RenderImage(container));
                }
            }
            return images;
        }

        /// <summary>
        /// Shows the report of the charts of the shown channels, to print them.
        /// </summary>
        /// <param name="view">The view of the graphs.</param>
        public void Print(UserControl view)
        {
            ShowOrExportCharts(StrLocal.FixRecGUIHintBtnGraphByChannels, GetReportCharts(view), false);
        }

        /// <summary>
        /// Exports the charts of the shown channels to PDF into the data folder.
        /// </summary>
        /// <param name="view">The view of the graphs.</param>
        public void ExportToPdf(UserControl view)
        {
            ShowOrExportCharts(StrLocal.FixRecGUIHintBtnGraphByChannels, GetReportCharts(view), true);
        }

        #endregion Public methods

        #region Private methods

        /// <summary>
        /// Takes the images of the charts with the channel titles.
        /// </summary>
        private List<ReportChartDataObject> GetReportCharts(UserControl view)
        {
            List<ReportChartDataObject> charts = new List<ReportChartDataObject>();
            foreach (KeyValuePair<GraphItemViewModel, System.Drawing.Image> image in GetChartImages(view))
            {
                charts.Add(new ReportChartDataObject(image.Key.Name, image.Value));
            }
            return charts;
        }

        #endregion Private methods
    }
}

/*
 * Chart-area view whose code-behind keeps the second Y axis of an all-in-one chart view model
 * visible only while at least one series uses the axis id "y2Axis".
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

using Melvitia.Display.ViewModels;
using Melvitia.Display.ViewModels.Graphs;

namespace Melvitia.Display.Views.Graphs
{
    /// <summary>
    /// Interaction logic for the chart area (only chart)
    /// </summary>
    public partial class GraphAnalogView : UserControl
    {
        /// <summary>
        /// initial
        /// </summary>
        public GraphAnalogView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Does nothing unless the DataContext is an AllInOneItemViewModel.
        /// </summary>
        void Y2Axis_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            AllInOneItemViewModel item = null;
            if (DataContext is AllInOneItemViewModel)
            {
                item = DataContext as AllInOneItemViewModel;
            }
            if (item == null)
            {
                return;
            }

            // The first series on "y2Axis" makes the axis Visible and ends the scan. An empty
            // list, or one with no such series, collapses it.
            for (int i = 0; i < item.SeriesViewModels.Count; i++)
            {
                if (item.SeriesViewModels[i].RenderSeries.YAxisId == "y2Axis")
                {
                    item.Y2AxisVisibility = Visibility.Visible;
                    return;
                }
            }
            item.Y2AxisVisibility = Visibility.Collapsed;
        }
    }
}

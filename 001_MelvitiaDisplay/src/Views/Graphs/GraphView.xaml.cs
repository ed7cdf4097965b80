/*
 * Code-behind for the chart view; the constructor only builds the XAML-defined content.
 */
namespace Melvitia.Display.Views.Graphs
{
    using System.Windows.Controls;

    using Melvitia.Display.ViewModels.Graphs;

    /// <summary>
    /// Interaction logic for GraphView.xaml
    /// </summary>
    public partial class GraphView : UserControl
    {
        public GraphView()
        {
            this.InitializeComponent();
        }
    }
}

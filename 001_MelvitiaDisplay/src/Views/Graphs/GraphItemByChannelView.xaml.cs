using System.Windows.Controls;

namespace Melvitia.Display.Views.Graphs
{
    /// <summary>
    /// Chart view (only grapth)
    /// </summary>
    public partial class GraphItemByChannelView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GraphItemByChannelView"/> class.
        /// </summary>
        public GraphItemByChannelView()
        {
            InitializeComponent();
        }
    }
}

using System.Windows.Controls;
using Melvitia.Display.Models;

namespace Melvitia.Display.Views.Graphs
{
    /// <summary>
    /// Chart view only for binar inputs
    /// </summary>
    public partial class GraphBinarView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GraphBinarView"/> class.
        /// </summary>
        public GraphBinarView()
        {
            InitializeComponent();            
        }
    }
}

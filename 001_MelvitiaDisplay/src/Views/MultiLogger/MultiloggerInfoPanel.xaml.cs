using System.Windows.Controls;
using Melvitia.Display.ViewModels;
using Melvitia.Display.ViewModels.Graphs;

namespace Melvitia.Display.Views.MultiLogger
{
    /// <summary>
    /// Interaction logic for MultiloggerInfoPanel.xaml
    /// </summary>
    public partial class MultiloggerInfoPanel : UserControl
    {
        /// <summary>
        /// initial
        /// </summary>
        public MultiloggerInfoPanel()
        {
            InitializeComponent();
        }
    }
}

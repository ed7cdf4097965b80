using System.Windows;
using System.Windows.Controls;
using Melvitia.Display.ViewModels;
using Melvitia.Display.ViewModels.Graphs;

namespace Melvitia.Display.Views.MultiLogger
{
    /// <summary>
    /// Interaction logic for InputView.xaml
    /// </summary>
    public partial class InputView : UserControl
    {
        /// <summary>
        /// initial
        /// </summary>
        public InputView()
        {
            InitializeComponent();
        }
    }
}

using System.Windows.Controls;

namespace Melvitia.Display.Views.MultiLogger
{
    /// <summary>
    /// Interaction logic for MultiloggerMinMaxValuesView.xaml
    /// </summary>
    public partial class MultiloggerMinMaxValuesView : UserControl
    {
        /// <summary>
        /// initial
        /// </summary>
        public MultiloggerMinMaxValuesView()
        {
            InitializeComponent();
        }
    }
}

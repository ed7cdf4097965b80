using System.Windows.Controls;

namespace Melvitia.Display.Views
{
    /// <summary>
    /// Interaction logic for MinMaxValuesDeviceView.xaml
    /// </summary>
    public partial class MinMaxValuesDeviceView : UserControl
    {
        public MinMaxValuesDeviceView()
        {
            InitializeComponent();
        }
    }
}

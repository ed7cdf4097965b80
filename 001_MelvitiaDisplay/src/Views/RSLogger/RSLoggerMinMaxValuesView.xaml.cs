/*
 * Code-behind that only loads the XAML markup of the RS logger min/max values view and adds no
 * logic.
 */
using System.Windows;
using System.Windows.Controls;
using Melvitia.Display.Resources;

namespace Melvitia.Display.Views.RSLogger
{
    /// <summary>
    /// Interaction logic for RSLoggerMinMaxValuesView.xaml
    /// </summary>
    public partial class RSLoggerMinMaxValuesView : UserControl
    {
        public RSLoggerMinMaxValuesView()
        {
            InitializeComponent();
        }
    }
}

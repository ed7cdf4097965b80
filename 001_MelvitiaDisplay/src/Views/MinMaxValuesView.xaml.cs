/*
 * Code-behind that only loads the XAML markup of the min/max values view and adds no logic.
 */
using System.Windows.Controls;
using Melvitia.Display.Resources;
using Melvitia.Display.ViewModels;
using System.Windows;

namespace Melvitia.Display.Views
{
    /// <summary>
    /// Interaction logic for MinMaxValuesView.xaml
    /// </summary>
    public partial class MinMaxValuesView : UserControl
    {
        public MinMaxValuesView()
        {
            InitializeComponent();
        }
    }
}

/*
 * Code-behind for the general view that only loads its XAML; the creator of the view sets its
 * DataContext.
 */
using System.Windows;
using System.Windows.Controls;
using Melvitia.Display.Resources;
using Melvitia.Display.ViewModels;
using Melvitia.Display.Models;

namespace Melvitia.Display.Views
{
    /// <summary>
    /// Interaction logic for GeneralView.xaml
    /// </summary>
    public partial class GeneralView : UserControl
    {
        public GeneralView()
        {
            InitializeComponent();
        }
    }
}

/*
 * Code-behind for the multilogger view. The constructor only calls InitializeComponent to build
 * the XAML-defined layout, and the class holds no other logic.
 */
using System.Windows;
using System.Windows.Controls;
using Melvitia.Display.ViewModels;
using Melvitia.Display.ViewModels.Graphs;
using Point = System.Windows.Point;

namespace Melvitia.Display.Views.MultiLogger
{
    /// <summary>
    /// Interaction logic for MultiloggerView.xaml
    /// </summary>
    public partial class MultiloggerView : UserControl
    {
        /// <summary>
        /// initial
        /// </summary>
        public MultiloggerView()
        {
            InitializeComponent();
        }
    }
}

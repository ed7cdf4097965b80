using System.Windows.Controls;

namespace Melvitia.GUICompoment.GUICompomentBasic.DesktopAndPanel
{
    /// <summary>
    /// Shows the desktop buttons, the tools and content of the selected desktop, and the dialog over them.
    /// </summary>
    public partial class DesktopAndPanelView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DesktopAndPanelView" /> class.
        /// </summary>
        public DesktopAndPanelView()
        {
            InitializeComponent();
        }
    }
}

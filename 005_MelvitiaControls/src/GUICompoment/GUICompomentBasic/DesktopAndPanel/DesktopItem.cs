using System.Collections.ObjectModel;
using System.Windows.Controls;

namespace Melvitia.GUICompoment.GUICompomentBasic.DesktopAndPanel
{
    /// <summary>
    /// A desktop: its content, its tools and its button.
    /// </summary>
    public class DesktopItem
    {
        #region Fields

        private readonly UserControl currentContent;
        private readonly ObservableCollection<ToolItemViewModel> tools;
        private readonly string iconPath;
        private readonly string selectedIconPath;
        private readonly string hint;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DesktopItem" /> class.
        /// </summary>
        /// <param name="aContent">View shown on the desktop.</param>
        /// <param name="aTools">Tools shown while the desktop is selected.</param>
        /// <param name="aIconPath">Path of the icon of the desktop button.</param>
        /// <param name="aSelectedIconPath">Path of the icon of the button of the selected desktop.</param>
        /// <param name="aHint">Hint shown as the tooltip of the button.</param>
        public DesktopItem(UserControl aContent, ObservableCollection<ToolItemViewModel> aTools, string aIconPath, string aSelectedIconPath, string aHint)
        {
            currentContent = aContent;
            tools = aTools;
            iconPath = aIconPath;
            selectedIconPath = aSelectedIconPath;
            hint = aHint;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets the view shown on the desktop.
        /// </summary>
        public UserControl CurrentContent
        {
            get { return currentContent; }
        }

        /// <summary>
        /// Gets the tools shown while the desktop is selected.
        /// </summary>
        public ObservableCollection<ToolItemViewModel> Tools
        {
            get { return tools; }
        }

        /// <summary>
        /// Gets the path of the icon of the desktop button.
        /// </summary>
        public string IconPath
        {
            get { return iconPath; }
        }

        /// <summary>
        /// Gets the path of the icon of the button of the selected desktop.
        /// </summary>
        public string SelectedIconPath
        {
            get { return selectedIconPath; }
        }

        /// <summary>
        /// Gets the hint shown as the tooltip of the button.
        /// </summary>
        public string Hint
        {
            get { return hint; }
        }

        #endregion Properties
    }
}

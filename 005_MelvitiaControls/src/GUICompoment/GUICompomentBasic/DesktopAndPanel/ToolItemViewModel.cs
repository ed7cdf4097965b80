using System.Windows.Input;
using Melvitia.GUICompoment.MVVMCommon;

namespace Melvitia.GUICompoment.GUICompomentBasic.DesktopAndPanel
{
    /// <summary>
    /// Base of a tool shown in the tool panel of a desktop.
    /// </summary>
    public abstract class ToolItemViewModel : ViewModelBase
    {
        #region Fields

        private readonly string iconPath;
        private readonly string selectedIconPath;
        private readonly string hint;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ToolItemViewModel" /> class.
        /// </summary>
        /// <param name="aIconPath">Path of the icon.</param>
        /// <param name="aSelectedIconPath">Path of the icon shown when the tool is checked.</param>
        /// <param name="aHint">Hint shown as the tooltip.</param>
        protected ToolItemViewModel(string aIconPath, string aSelectedIconPath, string aHint)
        {
            iconPath = aIconPath;
            selectedIconPath = aSelectedIconPath;
            hint = aHint;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets the path of the icon.
        /// </summary>
        public string IconPath
        {
            get { return iconPath; }
        }

        /// <summary>
        /// Gets the path of the icon shown when the tool is checked.
        /// </summary>
        public string SelectedIconPath
        {
            get { return selectedIconPath; }
        }

        /// <summary>
        /// Gets the hint shown as the tooltip.
        /// </summary>
        public string Hint
        {
            get { return hint; }
        }

        /// <summary>
        /// Gets the command run when the tool is clicked.
        /// </summary>
        public abstract ICommand Command { get; }

        #endregion Properties
    }
}

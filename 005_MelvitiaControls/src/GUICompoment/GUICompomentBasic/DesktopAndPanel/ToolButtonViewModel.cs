using System;
using System.Windows.Input;
using Melvitia.GUICompoment.MVVMCommon;

namespace Melvitia.GUICompoment.GUICompomentBasic.DesktopAndPanel
{
    /// <summary>
    /// Tool that runs an action when clicked.
    /// </summary>
    public class ToolButtonViewModel : ToolItemViewModel
    {
        #region Fields

        private readonly RelayCommand command;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ToolButtonViewModel" /> class.
        /// </summary>
        /// <param name="aIconPath">Path of the icon.</param>
        /// <param name="aSelectedIconPath">Path of the selected icon.</param>
        /// <param name="aHint">Hint shown as the tooltip.</param>
        /// <param name="aAction">Action run when the tool is clicked.</param>
        public ToolButtonViewModel(string aIconPath, string aSelectedIconPath, string aHint, Action<object> aAction)
            : base(aIconPath, aSelectedIconPath, aHint)
        {
            command = new RelayCommand(aAction);
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets the command that runs the action.
        /// </summary>
        public override ICommand Command
        {
            get { return command; }
        }

        #endregion Properties
    }
}

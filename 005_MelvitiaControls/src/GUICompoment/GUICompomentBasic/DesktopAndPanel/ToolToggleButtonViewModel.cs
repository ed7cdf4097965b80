using System;
using System.Windows.Input;
using Melvitia.GUICompoment.MVVMCommon;

namespace Melvitia.GUICompoment.GUICompomentBasic.DesktopAndPanel
{
    /// <summary>
    /// Tool that is checked and unchecked by clicks and runs an action on each change.
    /// </summary>
    public class ToolToggleButtonViewModel : ToolItemViewModel
    {
        #region Fields

        private readonly Action<object> uncheckedAction;
        private readonly Action<object> checkedAction;
        private readonly RelayCommand command;
        private bool isChecked;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ToolToggleButtonViewModel" /> class.
        /// </summary>
        /// <param name="aIconPath">Path of the icon.</param>
        /// <param name="aSelectedIconPath">Path of the icon shown when checked.</param>
        /// <param name="aHint">Hint shown as the tooltip.</param>
        /// <param name="aUncheckedAction">Action run when a click unchecks the tool.</param>
        /// <param name="aCheckedAction">Action run when a click checks the tool.</param>
        /// <param name="aIsPanel">True for a tool that opens a panel or dialog, false for a display mode;
        /// the callers pass it, the tool gives it no effect.</param>
        public ToolToggleButtonViewModel(string aIconPath, string aSelectedIconPath, string aHint,
            Action<object> aUncheckedAction, Action<object> aCheckedAction, bool aIsPanel)
            : base(aIconPath, aSelectedIconPath, aHint)
        {
            uncheckedAction = aUncheckedAction;
            checkedAction = aCheckedAction;
            command = new RelayCommand(Toggle);
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets or sets whether the tool is checked. Setting it only shows the state; it runs no action.
        /// </summary>
        public bool IsChecked
        {
            get { return isChecked; }
            set
            {
                isChecked = value;
                OnPropertyChanged("IsChecked");
            }
        }

        /// <summary>
        /// Gets the command that toggles the tool and runs the action of the new state.
        /// </summary>
        public override ICommand Command
        {
            get { return command; }
        }

        #endregion Properties

        #region Private methods

        /// <summary>
        /// Toggles the state, then runs the action of the new state (the action may set the state back).
        /// </summary>
        /// <param name="parameter">Command parameter.</param>
        private void Toggle(object parameter)
        {
            IsChecked = !IsChecked;
            if (IsChecked)
            {
                checkedAction(parameter);
            }
            else
            {
                uncheckedAction(parameter);
            }
        }

        #endregion Private methods
    }
}

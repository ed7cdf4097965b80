using System;
using System.Windows.Input;

namespace Melvitia.GUICompoment.MVVMCommon
{
    /// <summary>
    /// Command that runs the action it is given.
    /// </summary>
    public class RelayCommand : ICommand
    {
        #region Fields

        private readonly Action<object> execute;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="RelayCommand" /> class.
        /// </summary>
        /// <param name="aExecute">Action run by the command; it gets the command parameter.</param>
        public RelayCommand(Action<object> aExecute)
        {
            execute = aExecute;
        }

        #endregion Constructors

        #region ICommand

        /// <summary>
        /// The command can always run, so this event is never raised.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }

        /// <summary>
        /// The command can always run.
        /// </summary>
        /// <param name="parameter">Command parameter.</param>
        /// <returns>Always true.</returns>
        public bool CanExecute(object parameter)
        {
            return true;
        }

        /// <summary>
        /// Runs the action.
        /// </summary>
        /// <param name="parameter">Command parameter.</param>
        public void Execute(object parameter)
        {
            execute(parameter);
        }

        #endregion ICommand
    }
}

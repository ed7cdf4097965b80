using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Melvitia.GUICompoment.MVVMCommon;
using Melvitia.Turtle.ControlLibrary.Commands;

namespace Melvitia.Turtle.ControlLibrary.Wrappers
{
    /// <summary>
    /// Wraps a work (e.g. an export) as a command that runs it in the background
    /// and reports its state and progress to the view.
    /// </summary>
    public class CommandStateProgressWrapper : ViewModelBase
    {
        #region Fields

        private readonly Action<object, CommandStateProgressWrapper> work;
        private readonly RelayCommand command;
        private CommandState state;
        private int progress;
        private Exception error;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CommandStateProgressWrapper" /> class.
        /// </summary>
        /// <param name="aWork">Work to run; it gets the command parameter and this wrapper to set <see cref="Progress"/>.</param>
        public CommandStateProgressWrapper(Action<object, CommandStateProgressWrapper> aWork)
        {
            work = aWork;
            command = new RelayCommand(Run);
            state = CommandState.Ready;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets the command that starts the work in the background.
        /// </summary>
        public ICommand Command
        {
            get { return command; }
        }

        /// <summary>
        /// Gets the state of the work.
        /// </summary>
        public CommandState State
        {
            get { return state; }
            private set
            {
                state = value;
                OnPropertyChanged("State");
            }
        }

        /// <summary>
        /// Gets or sets the progress of the work in percent; the work sets it while it runs.
        /// </summary>
        public int Progress
        {
            get { return progress; }
            set
            {
                progress = value;
                OnPropertyChanged("Progress");
            }
        }

        /// <summary>
        /// Gets the error that stopped the last run, or null.
        /// </summary>
        public Exception Error
        {
            get { return error; }
            private set
            {
                error = value;
                OnPropertyChanged("Error");
            }
        }

        #endregion Properties

        #region Private methods

        /// <summary>
        /// Starts the work in the background unless it is running.
        /// </summary>
        /// <param name="parameter">Command parameter given to the work.</param>
        private void Run(object parameter)
        {
            if (State == CommandState.Running)
            {
                return;
            }
            Error = null;
            Progress = 0;
            State = CommandState.Running;
            Task.Run(() =>
            {
                try
                {
                    work(parameter, this);
                    Progress = 100;
                    State = CommandState.Finished;
                }
                catch (Exception exc)
                {
                    Error = exc;
                    State = CommandState.Failed;
                }
            });
        }

        #endregion Private methods
    }
}

namespace Melvitia.Turtle.ControlLibrary.Commands
{
    /// <summary>
    /// State of a command that runs in the background.
    /// </summary>
    public enum CommandState
    {
        /// <summary>
        /// Not started yet.
        /// </summary>
        Ready,

        /// <summary>
        /// Running.
        /// </summary>
        Running,

        /// <summary>
        /// Finished without error.
        /// </summary>
        Finished,

        /// <summary>
        /// Stopped by an error.
        /// </summary>
        Failed
    }
}

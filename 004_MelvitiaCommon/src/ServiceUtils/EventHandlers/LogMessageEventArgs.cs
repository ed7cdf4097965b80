using System;

namespace Melvitia.ServiceUtils.EventHandlers
{
    /// <summary>
    /// Handles a log message.
    /// </summary>
    /// <param name="sender">Who wrote the message.</param>
    /// <param name="e">The message.</param>
    public delegate void LogMessageEventHandler(object sender, LogMessageEventArgs e);

    /// <summary>
    /// A log message.
    /// </summary>
    public class LogMessageEventArgs : EventArgs
    {
        #region Variables

        private readonly LogTypeEnum logType;

        private readonly string message;

        #endregion Variables

        #region Constructors

        /// <summary>
        /// Creates a log message.
        /// </summary>
        /// <param name="logType">Kind of message.</param>
        /// <param name="message">Text of the message.</param>
        /// <param name="exception">Exception the message reports, or null.</param>
        public LogMessageEventArgs(LogTypeEnum logType, string message, Exception exception)
        {
            this.logType = logType;
            this.message = message;
        }

        #endregion Constructors

        #region Properties

        /// <summary>Gets the kind of message.</summary>
        public LogTypeEnum LogType
        {
            get { return logType; }
        }

        /// <summary>Gets the text of the message.</summary>
        public string Message
        {
            get { return message; }
        }

        #endregion Properties
    }
}

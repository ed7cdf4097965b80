using System;

namespace Melvitia.Turtle.ControlLibrary.EventHandlers
{
    /// <summary>
    /// Handler of a change of a bool state.
    /// </summary>
    /// <param name="sender">Object whose state changed.</param>
    /// <param name="e">The new state.</param>
    public delegate void BoolChangeEventHandler(object sender, BoolChangeEventArgs e);

    /// <summary>
    /// Data of a change of a bool state.
    /// </summary>
    public class BoolChangeEventArgs : EventArgs
    {
        #region Fields

        private readonly bool newState;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="BoolChangeEventArgs" /> class.
        /// </summary>
        /// <param name="aNewState">The new state.</param>
        public BoolChangeEventArgs(bool aNewState)
        {
            newState = aNewState;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets the new state.
        /// </summary>
        public bool NewState
        {
            get { return newState; }
        }

        #endregion Properties
    }
}

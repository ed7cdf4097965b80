namespace Melvitia.Turtle.ControlLibrary.EventHandlers
{
    /// <summary>
    /// Shows a dialog with an OK button.
    /// </summary>
    public delegate void DialogOkDelegate();

    /// <summary>
    /// Shows a dialog with an OK button and the given message.
    /// </summary>
    /// <param name="message">Message shown in the dialog.</param>
    public delegate void DialogOkDelegateParam(string message);
}

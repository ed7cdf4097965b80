namespace Melvitia.Record.RecordDataTypes.DataGridModels.Columns
{
    /// <summary>
    /// Binary channel column; its cells are <see cref="Samples.BinarySample"/>.
    /// </summary>
    public class BinaryChannel : Channel
    {
        #region Constructors

        /// <summary>
        /// Creates a binary channel column.
        /// </summary>
        /// <param name="propertyNameColumn">Unique name of the column.</param>
        /// <param name="physicalNumber">Number of the channel on the device.</param>
        /// <param name="description">User description of the channel.</param>
        /// <param name="signalName">Name of the signal.</param>
        /// <param name="stateHTitle">Title of the high (true) state.</param>
        /// <param name="stateLTitle">Title of the low (false) state.</param>
        public BinaryChannel(string propertyNameColumn, int physicalNumber, string description, string signalName, string stateHTitle, string stateLTitle)
            : base(propertyNameColumn, physicalNumber, description)
        {
            SignalName = signalName;
            StateHTitle = stateHTitle;
            StateLTitle = stateLTitle;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets the name of the signal.
        /// </summary>
        public string SignalName { get; }

        /// <summary>
        /// Gets the title of the high (true) state.
        /// </summary>
        public string StateHTitle { get; }

        /// <summary>
        /// Gets the title of the low (false) state.
        /// </summary>
        public string StateLTitle { get; }

        #endregion Properties

        /// <summary>
        /// Returns the title: description and signal name.
        /// </summary>
        public override string ToString()
        {
            return Join(Description, SignalName);
        }
    }
}

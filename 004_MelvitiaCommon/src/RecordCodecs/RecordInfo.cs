namespace Melvitia.RecordCodecs
{
    /// <summary>
    /// Information about a record as a whole.
    /// </summary>
    public class RecordInfo
    {
        #region Constructors

        /// <summary>
        /// Creates the record information.
        /// </summary>
        /// <param name="description">User description of the record.</param>
        public RecordInfo(string description)
        {
            Description = description;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets the user description of the record.
        /// </summary>
        public string Description { get; }

        #endregion Properties
    }
}

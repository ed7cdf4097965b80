namespace Melvitia.VisionDataModel
{
    /// <summary>
    /// Data of one device family.
    /// </summary>
    public class CommonData
    {
        #region Variables

        private bool isFullLicence;

        #endregion Variables

        #region Properties

        /// <summary>
        /// Gets or sets whether the family runs under a full licence. False unless the host sets it.
        /// </summary>
        public bool IsFullLicence
        {
            get { return isFullLicence; }
            set { isFullLicence = value; }
        }

        #endregion Properties
    }
}

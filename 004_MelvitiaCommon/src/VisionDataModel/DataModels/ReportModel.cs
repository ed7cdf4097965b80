namespace Melvitia.VisionDataModel.DataModels
{
    /// <summary>
    /// Report settings of the program.
    /// </summary>
    public class ReportModel
    {
        #region Variables

        private bool showFileName;

        #endregion Variables

        #region Properties

        /// <summary>
        /// Gets or sets whether reports show the name of the record file.
        /// </summary>
        public bool ShowFileName
        {
            get { return showFileName; }
            set { showFileName = value; }
        }

        #endregion Properties
    }
}

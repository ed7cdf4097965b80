using System.Globalization;
using Melvitia.VisionDataModel.DataModels;

namespace Melvitia.VisionDataModel
{
    /// <summary>
    /// Data the program shares with its modules: the culture it runs in, the data of each device
    /// family (licence) and the report settings.
    /// </summary>
    public class VisionDataModel
    {
        #region Variables

        private CultureInfo programCulture;

        private readonly CommonData uLoggerData;

        private readonly CommonData rsLoggerData;

        private readonly CommonData multiLoggerData;

        private readonly ReportModel reportModel;

        #endregion Variables

        #region Constructors

        /// <summary>
        /// Creates the data with the current culture, no full licence and default report settings.
        /// </summary>
        public VisionDataModel()
        {
            programCulture = CultureInfo.CurrentCulture;
            uLoggerData = new CommonData();
            rsLoggerData = new CommonData();
            multiLoggerData = new CommonData();
            reportModel = new ReportModel();
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets or sets the culture of the program; the modules' threads run in it.
        /// </summary>
        public CultureInfo ProgramCulture
        {
            get { return programCulture; }
            set { programCulture = value; }
        }

        /// <summary>Gets the data of the ULogger family.</summary>
        public CommonData ULoggerData
        {
            get { return uLoggerData; }
        }

        /// <summary>Gets the data of the RSLogger family.</summary>
        public CommonData RSLoggerData
        {
            get { return rsLoggerData; }
        }

        /// <summary>Gets the data of the Multilogger family.</summary>
        public CommonData MultiLoggerData
        {
            get { return multiLoggerData; }
        }

        /// <summary>Gets the report settings.</summary>
        public ReportModel ReportModel
        {
            get { return reportModel; }
        }

        #endregion Properties
    }
}

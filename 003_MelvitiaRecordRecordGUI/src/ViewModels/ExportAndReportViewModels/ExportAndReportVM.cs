using Melvitia.GUICompoment.MVVMCommon;

namespace Melvitia.Record.RecordGUI.ViewModels.ExportAndReportViewModels
{
    /// <summary>
    /// Export and report dialog: a menu of the exports and reports, and the progress of the export to the database.
    /// </summary>
    public class ExportAndReportVM : ViewModelBase
    {
        #region Variables

        private bool isMenuVisible;

        #endregion Variables

        #region Constructors

        /// <summary>
        /// Creates the dialog showing the menu.
        /// </summary>
        /// <param name="wrapper">The exports and reports.</param>
        public ExportAndReportVM(ExportAndReportWrapper wrapper)
        {
            Wrapper = wrapper;
            isMenuVisible = true;
            ExportGraphAllInOneToPdfCommand = new RelayCommand(o => wrapper.ExportGraphAllInOneToPdf());
            ExportGraphsByChanToPdfCommand = new RelayCommand(o => wrapper.ExportGraphsByChanToPdf());
            ExportValuesToPdfCommand = new RelayCommand(o => wrapper.ExportValuesToPdf());
            ExportValuesToExcelCommand = new RelayCommand(o => wrapper.ExportValuesToExcel());
            TotalReportCommand = new RelayCommand(o => wrapper.ShowTotalReport());
            ExportToDbCommand = new RelayCommand(o =>
            {
                IsMenuVisible = false;
                wrapper.ExportToDatabase();
            });
            GoToMenuCommand = new RelayCommand(o => GoToMenu());
            CloseCommand = new RelayCommand(o => wrapper.Close());
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets the exports and reports.
        /// </summary>
        public ExportAndReportWrapper Wrapper { get; private set; }

        /// <summary>
        /// Gets whether the menu is shown (otherwise the progress of the export to the database).
        /// </summary>
        public bool IsMenuVisible
        {
            get { return isMenuVisible; }
            private set
            {
                isMenuVisible = value;
                OnPropertyChanged("IsMenuVisible");
            }
        }

        /// <summary>
        /// Gets the command exporting the all-in-one graph to PDF.
        /// </summary>
        public RelayCommand ExportGraphAllInOneToPdfCommand { get; private set; }

        /// <summary>
        /// Gets the command exporting the channel-by-channel graphs to PDF.
        /// </summary>
        public RelayCommand ExportGraphsByChanToPdfCommand { get; private set; }

        /// <summary>
        /// Gets the command exporting the values of the filtered record to PDF.
        /// </summary>
        public RelayCommand ExportValuesToPdfCommand { get; private set; }

        /// <summary>
        /// Gets the command exporting the values of the filtered record to Excel.
        /// </summary>
        public RelayCommand ExportValuesToExcelCommand { get; private set; }

        /// <summary>
        /// Gets the command showing the total report.
        /// </summary>
        public RelayCommand TotalReportCommand { get; private set; }

        /// <summary>
        /// Gets the command starting the export to the database.
        /// </summary>
        public RelayCommand ExportToDbCommand { get; private set; }

        /// <summary>
        /// Gets the command going back to the menu.
        /// </summary>
        public RelayCommand GoToMenuCommand { get; private set; }

        /// <summary>
        /// Gets the command closing the dialog.
        /// </summary>
        public RelayCommand CloseCommand { get; private set; }

        #endregion Properties

        #region Public methods

        /// <summary>
        /// Shows the menu.
        /// </summary>
        public void GoToMenu()
        {
            IsMenuVisible = true;
        }

        #endregion Public methods
    }
}

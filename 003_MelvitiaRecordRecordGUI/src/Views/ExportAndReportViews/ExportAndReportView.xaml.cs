using System.Windows.Controls;

namespace Melvitia.Record.RecordGUI.Views.ExportAndReportViews
{
    /// <summary>
    /// Export and report dialog: the menu, and the progress of the export to the database.
    /// </summary>
    public partial class ExportAndReportView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ExportAndReportView" /> class.
        /// </summary>
        public ExportAndReportView()
        {
            InitializeComponent();
        }
    }
}

using System.Windows.Controls;

namespace Melvitia.Record.RecordGUI.Views.StatisticsViews
{
    /// <summary>
    /// Statistics of the analog and binary channels of a record, with the settings panel.
    /// </summary>
    public partial class StatisticsView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StatisticsView" /> class.
        /// </summary>
        public StatisticsView()
        {
            InitializeComponent();
        }
    }
}

using System.Windows.Controls;

namespace Melvitia.Record.RecordGUI.Views.StatisticsViews
{
    /// <summary>
    /// Settings of the statistics: activation energy and unit of the mean kinetic temperature.
    /// </summary>
    public partial class StatisticsSettingsView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StatisticsSettingsView" /> class.
        /// </summary>
        public StatisticsSettingsView()
        {
            InitializeComponent();
        }
    }
}

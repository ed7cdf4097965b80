using System.Windows.Controls;

namespace Melvitia.Record.RecordGUI.Views.GraphViews.Graphs
{
    /// <summary>
    /// Graphs of a record, one chart a channel.
    /// </summary>
    public partial class RecordDataGraphChanByChan : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RecordDataGraphChanByChan" /> class.
        /// </summary>
        public RecordDataGraphChanByChan()
        {
            InitializeComponent();
        }
    }
}

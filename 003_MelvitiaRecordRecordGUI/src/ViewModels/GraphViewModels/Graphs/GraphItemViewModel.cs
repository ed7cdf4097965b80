using System.Windows.Media;
using Abt.Controls.SciChart;
using Melvitia.GUICompoment.MVVMCommon;
using Melvitia.Record.RecordDataTypes.DataGridModels.Columns;

namespace Melvitia.Record.RecordGUI.ViewModels.GraphViewModels.Graphs
{
    /// <summary>
    /// A channel shown in a graph.
    /// </summary>
    public class GraphItemViewModel : ViewModelBase
    {
        #region Variables

        private bool isVisible;

        private int itemHeight;

        private IRange xRange;

        #endregion Variables

        #region Constructors

        /// <summary>
        /// Creates a shown channel.
        /// </summary>
        /// <param name="channel">The channel.</param>
        /// <param name="seriesData">The series of the channel, shared by the graphs.</param>
        /// <param name="lineColor">Colour of the line.</param>
        /// <param name="graphSettingsData">Settings shared by the graphs.</param>
        public GraphItemViewModel(Channel channel, SharedSeriesDataItem seriesData, Color lineColor, GraphSettingsData graphSettingsData)
        {
            Channel = channel;
            GraphSettingsData = graphSettingsData;
            SeriesData = seriesData;
            LineColor = lineColor;
            isVisible = true;
            itemHeight = 200;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets the channel.
        /// </summary>
        public Channel Channel { get; }

        /// <summary>
        /// Gets the title of the channel.
        /// </summary>
        public string Name
        {
            get { return Channel.ToString(); }
        }

        /// <summary>
        /// Gets the series of the channel.
        /// </summary>
        public SharedSeriesDataItem SeriesData { get; }

        /// <summary>
        /// Gets the colour of the line.
        /// </summary>
        public Color LineColor { get; }

        /// <summary>
        /// Gets the settings shared by the graphs.
        /// </summary>
        public GraphSettingsData GraphSettingsData { get; }

        /// <summary>
        /// Gets or sets the time range shown in the channel's own graph.
        /// </summary>
        public IRange XRange
        {
            get { return xRange; }
            set
            {
                xRange = value;
                OnPropertyChanged("XRange");
            }
        }

        /// <summary>
        /// Gets or sets whether the channel is shown.
        /// </summary>
        public bool IsVisible
        {
            get { return isVisible; }
            set
            {
                isVisible = value;
                OnPropertyChanged("IsVisible");
            }
        }

        /// <summary>
        /// Gets or sets the height of the channel's own graph.
        /// </summary>
        public int ItemHeight
        {
            get { return itemHeight; }
            set
            {
                itemHeight = value;
                OnPropertyChanged("ItemHeight");
            }
        }

        #endregion Properties
    }
}

// Stand-in for SciChart WPF v3 (commercial charting library, served by no registry): the view model pairing data and a series.
using Abt.Controls.SciChart.Model.DataSeries;
using Abt.Controls.SciChart.Visuals.RenderableSeries;

namespace Abt.Controls.SciChart
{
    #region IChartSeriesViewModel

    /// <summary>
    /// A series of a chart bound through SciChartSurface.SeriesSource: its data and the series drawing it.
    /// </summary>
    public interface IChartSeriesViewModel
    {
        /// <summary>
        /// The data of the series.
        /// </summary>
        IDataSeries DataSeries { get; }

        /// <summary>
        /// The series that shows the data.
        /// </summary>
        IRenderableSeries RenderSeries { get; }
    }

    #endregion

    #region ChartSeriesViewModel

    /// <summary>
    /// A series of a chart: its data and the series drawing it.
    /// </summary>
    public class ChartSeriesViewModel : IChartSeriesViewModel
    {
        /// <summary>
        /// Pairs the data with the series that shows it.
        /// </summary>
        public ChartSeriesViewModel(IDataSeries dataSeries, IRenderableSeries renderSeries)
        {
            this.dataSeries = dataSeries;
            this.renderSeries = renderSeries;
        }

        /// <summary>
        /// The data of the series.
        /// </summary>
        public IDataSeries DataSeries
        {
            get { return dataSeries; }
        }
        readonly IDataSeries dataSeries;

        /// <summary>
        /// The series that shows the data.
        /// </summary>
        public IRenderableSeries RenderSeries
        {
            get { return renderSeries; }
        }
        readonly IRenderableSeries renderSeries;
    }

    #endregion
}

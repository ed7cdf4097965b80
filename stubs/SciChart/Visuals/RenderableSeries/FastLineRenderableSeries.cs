// Stand-in for SciChart WPF v3 (commercial charting library, served by no registry): the line series (draws nothing).
using System.Windows;
using System.Windows.Media;
using Abt.Controls.SciChart.Model.DataSeries;

namespace Abt.Controls.SciChart.Visuals.RenderableSeries
{
    #region IRenderableSeries

    /// <summary>
    /// A series shown on a SciChartSurface.
    /// </summary>
    public interface IRenderableSeries
    {
        /// <summary>
        /// The data shown.
        /// </summary>
        IDataSeries DataSeries { get; set; }

        /// <summary>
        /// The colour of the line.
        /// </summary>
        Color SeriesColor { get; }

        /// <summary>
        /// The Id of the Y axis the series is measured on.
        /// </summary>
        string YAxisId { get; }
    }

    #endregion

    #region FastLineRenderableSeries

    /// <summary>
    /// A series shown as a line.
    /// </summary>
    public class FastLineRenderableSeries : FrameworkElement, IRenderableSeries
    {
        #region Dependency properties

        /// <summary>
        /// The DataSeries property.
        /// </summary>
        public static readonly DependencyProperty DataSeriesProperty = DependencyProperty.Register(
            "DataSeries", typeof(IDataSeries), typeof(FastLineRenderableSeries));

        /// <summary>
        /// The SeriesColor property.
        /// </summary>
        public static readonly DependencyProperty SeriesColorProperty = DependencyProperty.Register(
            "SeriesColor", typeof(Color), typeof(FastLineRenderableSeries), new PropertyMetadata(Colors.White));

        /// <summary>
        /// The XAxisId property.
        /// </summary>
        public static readonly DependencyProperty XAxisIdProperty = DependencyProperty.Register(
            "XAxisId", typeof(string), typeof(FastLineRenderableSeries), new PropertyMetadata(Axes.AxisBase.DefaultAxisId));

        /// <summary>
        /// The YAxisId property.
        /// </summary>
        public static readonly DependencyProperty YAxisIdProperty = DependencyProperty.Register(
            "YAxisId", typeof(string), typeof(FastLineRenderableSeries), new PropertyMetadata(Axes.AxisBase.DefaultAxisId));

        /// <summary>
        /// The PaletteProvider property.
        /// </summary>
        public static readonly DependencyProperty PaletteProviderProperty = DependencyProperty.Register(
            "PaletteProvider", typeof(IPaletteProvider), typeof(FastLineRenderableSeries));

        /// <summary>
        /// The IsDigitalLine property.
        /// </summary>
        public static readonly DependencyProperty IsDigitalLineProperty = DependencyProperty.Register(
            "IsDigitalLine", typeof(bool), typeof(FastLineRenderableSeries));

        #endregion

        #region Properties

        /// <summary>
        /// The data shown.
        /// </summary>
        public IDataSeries DataSeries
        {
            get { return (IDataSeries)GetValue(DataSeriesProperty); }
            set { SetValue(DataSeriesProperty, value); }
        }

        /// <summary>
        /// The colour of the line.
        /// </summary>
        public Color SeriesColor
        {
            get { return (Color)GetValue(SeriesColorProperty); }
            set { SetValue(SeriesColorProperty, value); }
        }

        /// <summary>
        /// The Id of the X axis the series is measured on.
        /// </summary>
        public string XAxisId
        {
            get { return (string)GetValue(XAxisIdProperty); }
            set { SetValue(XAxisIdProperty, value); }
        }

        /// <summary>
        /// The Id of the Y axis the series is measured on.
        /// </summary>
        public string YAxisId
        {
            get { return (string)GetValue(YAxisIdProperty); }
            set { SetValue(YAxisIdProperty, value); }
        }

        /// <summary>
        /// Chooses colours point by point instead of SeriesColor.
        /// </summary>
        public IPaletteProvider PaletteProvider
        {
            get { return (IPaletteProvider)GetValue(PaletteProviderProperty); }
            set { SetValue(PaletteProviderProperty, value); }
        }

        /// <summary>
        /// True: the line is drawn as steps (each value held until the next one).
        /// </summary>
        public bool IsDigitalLine
        {
            get { return (bool)GetValue(IsDigitalLineProperty); }
            set { SetValue(IsDigitalLineProperty, value); }
        }

        #endregion
    }

    #endregion
}

// Stand-in for SciChart WPF v3 (commercial charting library, served by no registry): point-by-point colouring of a series.
using System.Windows.Media;

namespace Abt.Controls.SciChart.Visuals.RenderableSeries
{
    #region IPaletteProvider

    /// <summary>
    /// Chooses the colour of a series point by point.
    /// </summary>
    public interface IPaletteProvider
    {
        /// <summary>
        /// The colour of the line at the point (x, y), or null for the series' own colour.
        /// X values of dates are given as their ticks.
        /// </summary>
        Color? OverrideStrokeColor(IRenderableSeries series, double xValue, double yValue);
    }

    #endregion

    #region PaletteProviderBase

    /// <summary>
    /// A palette provider that keeps the series' own colour unless a derived class overrides it.
    /// </summary>
    public abstract class PaletteProviderBase : IPaletteProvider
    {
        /// <summary>
        /// The colour of the line at the point (x, y), or null for the series' own colour.
        /// X values of dates are given as their ticks.
        /// </summary>
        public virtual Color? OverrideStrokeColor(IRenderableSeries series, double xValue, double yValue)
        {
            return null;
        }
    }

    #endregion
}

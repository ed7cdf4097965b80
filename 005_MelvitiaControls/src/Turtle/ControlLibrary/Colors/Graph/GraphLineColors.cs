using System.Collections.Generic;
using System.Windows.Media;

namespace Melvitia.Turtle.ControlLibrary.Colors.Graph
{
    /// <summary>
    /// Colours of the graph lines, in the order new lines take them.
    /// </summary>
    public static class GraphLineColors
    {
        #region Fields

        private static readonly Color[] lineColors = new Color[]
        {
            Color.FromRgb(31, 119, 180),
            Color.FromRgb(214, 39, 40),
            Color.FromRgb(44, 160, 44),
            Color.FromRgb(255, 127, 14),
            Color.FromRgb(148, 103, 189),
            Color.FromRgb(140, 86, 75),
            Color.FromRgb(227, 119, 194),
            Color.FromRgb(127, 127, 127),
            Color.FromRgb(188, 189, 34),
            Color.FromRgb(23, 190, 207)
        };

        #endregion Fields

        #region Public methods

        /// <summary>
        /// Gets the colour of the line with the given index; the colours repeat after the last one.
        /// </summary>
        /// <param name="index">Index of the line.</param>
        /// <returns>Line colour.</returns>
        public static Color GetLineColor(int index)
        {
            return lineColors[index % lineColors.Length];
        }

        /// <summary>
        /// Gets all line colours in their order.
        /// </summary>
        /// <returns>Line colours.</returns>
        public static IEnumerable<Color> GetLineColors()
        {
            return lineColors;
        }

        #endregion Public methods
    }
}

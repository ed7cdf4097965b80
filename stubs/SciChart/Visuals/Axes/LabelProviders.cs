// Stand-in for SciChart WPF v3 (commercial charting library, served by no registry): label texts of the axes.
using System;
using System.Globalization;

namespace Abt.Controls.SciChart.Visuals.Axes
{
    #region LabelProviderBase

    /// <summary>
    /// Turns axis values into label texts.
    /// </summary>
    public abstract class LabelProviderBase
    {
        /// <summary>
        /// The text of the axis label for the value.
        /// </summary>
        public abstract string FormatLabel(IComparable dataValue);
    }

    #endregion

    #region NumericLabelProvider

    /// <summary>
    /// Labels of a numeric axis: the number in the current culture.
    /// </summary>
    public class NumericLabelProvider : LabelProviderBase
    {
        /// <summary>
        /// The text of the axis label for the value.
        /// </summary>
        public override string FormatLabel(IComparable dataValue)
        {
            return Convert.ToDouble(dataValue, CultureInfo.CurrentCulture).ToString(CultureInfo.CurrentCulture);
        }
    }

    #endregion
}

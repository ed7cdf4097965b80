using System;
using System.Collections.Generic;
using System.Globalization;
using Abt.Controls.SciChart.Visuals.Axes;

namespace Melvitia.Turtle.ControlLibrary.Graphs
{
    /// <summary>
    /// Labels of a binary axis: 1 and 0 as the state names of the channels shown on it.
    /// </summary>
    public class BinarLabelProvider : NumericLabelProvider
    {
        #region Fields

        private const string StateSeparator = " / ";

        private readonly List<string> trueStates = new List<string>();
        private readonly List<string> falseStates = new List<string>();

        #endregion Fields

        #region Public methods

        /// <summary>
        /// Adds the state names of a channel; a name already present is not repeated.
        /// </summary>
        /// <param name="stateTrueDesc">Name of the state 1.</param>
        /// <param name="stateFalseDesc">Name of the state 0.</param>
        public void AddBinarStates(string stateTrueDesc, string stateFalseDesc)
        {
            if (!trueStates.Contains(stateTrueDesc))
            {
                trueStates.Add(stateTrueDesc);
            }
            if (!falseStates.Contains(stateFalseDesc))
            {
                falseStates.Add(stateFalseDesc);
            }
        }

        /// <summary>
        /// The names of the state 1 for 1, of the state 0 for 0, and no text for other values.
        /// </summary>
        /// <param name="dataValue">Axis value.</param>
        /// <returns>Label text.</returns>
        public override string FormatLabel(IComparable dataValue)
        {
            double value = Convert.ToDouble(dataValue, CultureInfo.InvariantCulture);
            if (value == 1)
            {
                return string.Join(StateSeparator, trueStates);
            }
            if (value == 0)
            {
                return string.Join(StateSeparator, falseStates);
            }
            return string.Empty;
        }

        #endregion Public methods
    }
}

using System;
using System.Collections.Generic;
using System.Globalization;
using Abt.Controls.SciChart.Visuals.Axes;

namespace Melvitia.Turtle.ControlLibrary.Graphs
{
    /// <summary>
    /// Labels of a binary axis. Each line shown on it takes two places in the order the lines were
    /// added: 2 × its index for its state 0 and 2 × its index + 1 for its state 1.
    /// </summary>
    public class BinarLabelProvider : NumericLabelProvider
    {
        #region Fields

        private readonly List<KeyValuePair<string, string>> lineStates = new List<KeyValuePair<string, string>>();

        #endregion Fields

        #region Public methods

        /// <summary>
        /// Adds the state names of the next line.
        /// </summary>
        /// <param name="stateTrueDesc">Name of the state 1.</param>
        /// <param name="stateFalseDesc">Name of the state 0.</param>
        public void AddBinarStates(string stateTrueDesc, string stateFalseDesc)
        {
            lineStates.Add(new KeyValuePair<string, string>(stateTrueDesc, stateFalseDesc));
        }

        /// <summary>
        /// Removes the state names of a line; the lines after it move one index down.
        /// </summary>
        /// <param name="index">Index of the line.</param>
        public void RemoveBinarStates(int index)
        {
            lineStates.RemoveAt(index);
        }

        /// <summary>
        /// The name of the state that the value places, and no text for other values.
        /// </summary>
        /// <param name="dataValue">Axis value.</param>
        /// <returns>Label text.</returns>
        public override string FormatLabel(IComparable dataValue)
        {
            double value = Convert.ToDouble(dataValue, CultureInfo.InvariantCulture);
            int place = (int)value;
            if (place != value || place < 0 || place >= 2 * lineStates.Count)
            {
                return string.Empty;
            }
            KeyValuePair<string, string> states = lineStates[place / 2];
            return place % 2 == 1 ? states.Key : states.Value;
        }

        #endregion Public methods
    }
}

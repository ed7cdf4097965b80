using System;
using System.Collections.Generic;
using System.Windows.Media;
using Abt.Controls.SciChart.Visuals.RenderableSeries;

namespace Melvitia.Turtle.ControlLibrary.Graphs
{
    /// <summary>
    /// Colours the points of a series that lie in the alarm ranges of its channel
    /// (the values out of the safe range).
    /// </summary>
    public class AlarmPaletteProvider : PaletteProviderBase
    {
        #region Fields

        /// <summary>
        /// Most alarm ranges kept; older ones are dropped.
        /// </summary>
        private const int AlarmRangesLimit = 1000;

        private static readonly Color alarmColor = Color.FromRgb(255, 0, 0);

        private readonly bool isEnabled;
        private readonly List<AlarmRange> alarmRanges;
        private bool lastValueInAlarm;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="AlarmPaletteProvider" /> class.
        /// </summary>
        /// <param name="aIsEnabled">True to colour the alarm ranges; false keeps the series colour everywhere.</param>
        public AlarmPaletteProvider(bool aIsEnabled)
        {
            isEnabled = aIsEnabled;
            alarmRanges = new List<AlarmRange>();
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets the alarm ranges, oldest first.
        /// </summary>
        public List<AlarmRange> AlarmRanges
        {
            get { return alarmRanges; }
        }

        /// <summary>
        /// Gets or sets whether the last value added to the series was in alarm (its range is still open).
        /// </summary>
        public bool LastValueInAlarm
        {
            get { return lastValueInAlarm; }
            set { lastValueInAlarm = value; }
        }

        #endregion Properties

        #region Public methods

        /// <summary>
        /// Drops the oldest alarm ranges above the limit.
        /// </summary>
        public void ClearAlarmRangesToLimit()
        {
            if (alarmRanges.Count > AlarmRangesLimit)
            {
                alarmRanges.RemoveRange(0, alarmRanges.Count - AlarmRangesLimit);
            }
        }

        /// <summary>
        /// The alarm colour for a point in an alarm range, otherwise null (the series colour).
        /// </summary>
        /// <param name="series">The series drawn.</param>
        /// <param name="xValue">X of the point: ticks of its time.</param>
        /// <param name="yValue">Y of the point.</param>
        /// <returns>Colour of the point, or null.</returns>
        public override Color? OverrideStrokeColor(IRenderableSeries series, double xValue, double yValue)
        {
            if (isEnabled)
            {
                DateTime time = new DateTime((long)xValue);
                foreach (AlarmRange range in alarmRanges)
                {
                    if (range.Contains(time))
                    {
                        return alarmColor;
                    }
                }
            }
            return null;
        }

        #endregion Public methods
    }
}

using System;

namespace Melvitia.Turtle.ControlLibrary.Graphs
{
    /// <summary>
    /// Time span in which a channel was in alarm.
    /// </summary>
    public class AlarmRange
    {
        #region Fields

        private readonly AlarmRangePoint startPoint;
        private readonly AlarmRangePoint endPoint;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="AlarmRange" /> class that starts at the given time
        /// and stays open until its end point is set.
        /// </summary>
        /// <param name="aStart">Time of the first value in alarm.</param>
        public AlarmRange(DateTime aStart)
        {
            startPoint = new AlarmRangePoint(aStart);
            endPoint = new AlarmRangePoint(DateTime.MaxValue);
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets the end of the range (the first value out of alarm); its time is the maximum while the alarm lasts.
        /// </summary>
        public AlarmRangePoint EndPoint
        {
            get { return endPoint; }
        }

        #endregion Properties

        #region Public methods

        /// <summary>
        /// Tells whether the time lies in the range (start included, end excluded).
        /// </summary>
        /// <param name="time">Time to test.</param>
        /// <returns>True when the time is in the range.</returns>
        public bool Contains(DateTime time)
        {
            return time >= startPoint.X && time < endPoint.X;
        }

        #endregion Public methods
    }

    /// <summary>
    /// Border point of an alarm range on the time axis.
    /// </summary>
    public class AlarmRangePoint
    {
        #region Fields

        private DateTime x;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="AlarmRangePoint" /> class.
        /// </summary>
        /// <param name="aX">Time of the point.</param>
        public AlarmRangePoint(DateTime aX)
        {
            x = aX;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets or sets the time of the point.
        /// </summary>
        public DateTime X
        {
            get { return x; }
            set { x = value; }
        }

        #endregion Properties
    }
}

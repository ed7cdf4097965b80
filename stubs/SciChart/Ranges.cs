// Stand-in for SciChart WPF v3 (commercial charting library, served by no registry): value ranges of the axes.
using System;

namespace Abt.Controls.SciChart
{
    #region IRange

    /// <summary>
    /// A range of axis values from Min to Max.
    /// </summary>
    public interface IRange
    {
        /// <summary>
        /// The lower bound.
        /// </summary>
        IComparable Min { get; }

        /// <summary>
        /// The upper bound.
        /// </summary>
        IComparable Max { get; }
    }

    #endregion

    #region Range<T>

    /// <summary>
    /// A range of values of type T.
    /// </summary>
    public abstract class Range<T> : IRange where T : IComparable
    {
        /// <summary>
        /// Creates the range from min to max.
        /// </summary>
        protected Range(T min, T max)
        {
            this.min = min;
            this.max = max;
        }

        readonly T min;
        readonly T max;

        IComparable IRange.Min { get { return min; } }

        IComparable IRange.Max { get { return max; } }
    }

    #endregion

    #region DateRange

    /// <summary>
    /// A range of date and time values.
    /// </summary>
    public class DateRange : Range<DateTime>
    {
        /// <summary>
        /// Creates the range from min to max.
        /// </summary>
        public DateRange(DateTime min, DateTime max) : base(min, max)
        {
        }
    }

    #endregion
}

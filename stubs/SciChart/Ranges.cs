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
        /// Creates an empty range.
        /// </summary>
        protected Range()
        {
        }

        /// <summary>
        /// Creates the range from min to max.
        /// </summary>
        protected Range(T min, T max)
        {
            this.min = min;
            this.max = max;
        }

        /// <summary>
        /// The lower bound.
        /// </summary>
        public T Min
        {
            get { return min; }
            set { min = value; }
        }
        T min;

        /// <summary>
        /// The upper bound.
        /// </summary>
        public T Max
        {
            get { return max; }
            set { max = value; }
        }
        T max;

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
        /// Creates an empty range (for XAML).
        /// </summary>
        public DateRange()
        {
        }

        /// <summary>
        /// Creates the range from min to max.
        /// </summary>
        public DateRange(DateTime min, DateTime max) : base(min, max)
        {
        }
    }

    #endregion

    #region DoubleRange

    /// <summary>
    /// A range of numeric values.
    /// </summary>
    public class DoubleRange : Range<double>
    {
        /// <summary>
        /// Creates an empty range (for XAML).
        /// </summary>
        public DoubleRange()
        {
        }

        /// <summary>
        /// Creates the range from min to max.
        /// </summary>
        public DoubleRange(double min, double max) : base(min, max)
        {
        }
    }

    #endregion
}

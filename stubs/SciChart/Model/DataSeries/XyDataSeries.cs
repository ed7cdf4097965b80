// Stand-in for SciChart WPF v3 (commercial charting library, served by no registry): data series holding X,Y points.
using System;
using System.Collections.Generic;

namespace Abt.Controls.SciChart.Model.DataSeries
{
    #region IDataSeries

    /// <summary>
    /// A series of data points.
    /// </summary>
    public interface IDataSeries
    {
        /// <summary>
        /// The name of the series.
        /// </summary>
        string SeriesName { get; set; }

        /// <summary>
        /// The number of points held.
        /// </summary>
        int Count { get; }

        /// <summary>
        /// The greatest X value held (the default X value when empty).
        /// </summary>
        IComparable XMax { get; }

        /// <summary>
        /// Removes every point.
        /// </summary>
        void Clear();
    }

    #endregion

    #region IXyDataSeries<TX, TY>

    /// <summary>
    /// A series of X,Y data points.
    /// </summary>
    public interface IXyDataSeries<TX, TY> : IDataSeries
        where TX : IComparable
        where TY : IComparable
    {
        /// <summary>
        /// Adds a point at the end.
        /// </summary>
        void Append(TX x, TY y);
    }

    #endregion

    #region XyDataSeries<TX, TY>

    /// <summary>
    /// A series of X,Y data points; with FifoCapacity set it keeps only the latest points.
    /// </summary>
    public class XyDataSeries<TX, TY> : IXyDataSeries<TX, TY>
        where TX : IComparable
        where TY : IComparable
    {
        #region Properties

        /// <summary>
        /// The name of the series.
        /// </summary>
        public string SeriesName
        {
            get { return seriesName; }
            set { seriesName = value; }
        }
        string seriesName;

        /// <summary>
        /// The greatest number of points held; when exceeded the oldest points go. Null: no limit.
        /// </summary>
        public int? FifoCapacity
        {
            get { return fifoCapacity; }
            set
            {
                lock (syncRoot)
                {
                    fifoCapacity = value;
                    TrimToCapacity();
                }
            }
        }
        int? fifoCapacity;

        /// <summary>
        /// The number of points held.
        /// </summary>
        public int Count
        {
            get { lock (syncRoot) return xValues.Count; }
        }

        /// <summary>
        /// The greatest X value held (the default X value when empty).
        /// </summary>
        public IComparable XMax
        {
            get
            {
                lock (syncRoot)
                {
                    TX max = default(TX);
                    for (int i = 0; i < xValues.Count; i++)
                    {
                        if (i == 0 || xValues[i].CompareTo(max) > 0)
                            max = xValues[i];
                    }
                    return max;
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Adds a point at the end, dropping the oldest one past FifoCapacity.
        /// </summary>
        public void Append(TX x, TY y)
        {
            lock (syncRoot)
            {
                xValues.Add(x);
                yValues.Add(y);
                TrimToCapacity();
            }
        }

        /// <summary>
        /// Removes every point.
        /// </summary>
        public void Clear()
        {
            lock (syncRoot)
            {
                xValues.Clear();
                yValues.Clear();
            }
        }

        void TrimToCapacity()
        {
            if (fifoCapacity.HasValue && xValues.Count > fifoCapacity.Value)
            {
                int extra = xValues.Count - fifoCapacity.Value;
                xValues.RemoveRange(0, extra);
                yValues.RemoveRange(0, extra);
            }
        }

        #endregion

        #region Privates

        readonly object syncRoot = new object();
        readonly List<TX> xValues = new List<TX>();
        readonly List<TY> yValues = new List<TY>();

        #endregion
    }

    #endregion
}

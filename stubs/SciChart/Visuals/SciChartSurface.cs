// Stand-in for SciChart WPF v3 (commercial charting library, served by no registry): the chart control (draws nothing).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using Abt.Controls.SciChart.ChartModifiers;
using Abt.Controls.SciChart.Visuals.Axes;
using Abt.Controls.SciChart.Visuals.RenderableSeries;

namespace Abt.Controls.SciChart.Visuals
{
    /// <summary>
    /// A chart: series measured on X and Y axes, with mouse modifiers. Holds its parts; draws nothing.
    /// Series, axes and the modifier are its logical children, so they share its DataContext.
    /// </summary>
    public class SciChartSurface : Control, IDisposable
    {
        #region Constructors

        /// <summary>
        /// Creates an empty chart.
        /// </summary>
        public SciChartSurface()
        {
            renderableSeries = new ObservableCollection<IRenderableSeries>();
            xAxes = new ObservableCollection<AxisBase>();
            yAxes = new ObservableCollection<AxisBase>();
            renderableSeries.CollectionChanged += (s, e) => UpdateLogicalChildren();
            xAxes.CollectionChanged += (s, e) => UpdateLogicalChildren();
            yAxes.CollectionChanged += (s, e) => UpdateLogicalChildren();
        }

        #endregion

        #region Licence

        /// <summary>
        /// Accepts the runtime licence key; the stand-in licenses nothing.
        /// </summary>
        public static void SetRuntimeLicenseKey(string key)
        {
        }

        #endregion

        #region Dependency properties

        /// <summary>
        /// The SeriesSource property.
        /// </summary>
        public static readonly DependencyProperty SeriesSourceProperty = DependencyProperty.Register(
            "SeriesSource", typeof(IEnumerable<IChartSeriesViewModel>), typeof(SciChartSurface),
            new PropertyMetadata((d, e) => ((SciChartSurface)d).OnSeriesSourceChanged(e.OldValue, e.NewValue)));

        /// <summary>
        /// The XAxis property.
        /// </summary>
        public static readonly DependencyProperty XAxisProperty = DependencyProperty.Register(
            "XAxis", typeof(AxisBase), typeof(SciChartSurface),
            new PropertyMetadata((d, e) => ReplaceAxis(((SciChartSurface)d).xAxes, e)));

        /// <summary>
        /// The YAxis property.
        /// </summary>
        public static readonly DependencyProperty YAxisProperty = DependencyProperty.Register(
            "YAxis", typeof(AxisBase), typeof(SciChartSurface),
            new PropertyMetadata((d, e) => ReplaceAxis(((SciChartSurface)d).yAxes, e)));

        /// <summary>
        /// The ChartModifier property.
        /// </summary>
        public static readonly DependencyProperty ChartModifierProperty = DependencyProperty.Register(
            "ChartModifier", typeof(ChartModifierBase), typeof(SciChartSurface),
            new PropertyMetadata((d, e) => ((SciChartSurface)d).UpdateLogicalChildren()));

        #endregion

        #region Properties

        /// <summary>
        /// The series shown; filled from SeriesSource when that is set.
        /// </summary>
        public ObservableCollection<IRenderableSeries> RenderableSeries
        {
            get { return renderableSeries; }
        }
        readonly ObservableCollection<IRenderableSeries> renderableSeries;

        /// <summary>
        /// View models of the series shown: each one's RenderSeries, showing its DataSeries, goes into RenderableSeries.
        /// </summary>
        public IEnumerable<IChartSeriesViewModel> SeriesSource
        {
            get { return (IEnumerable<IChartSeriesViewModel>)GetValue(SeriesSourceProperty); }
            set { SetValue(SeriesSourceProperty, value); }
        }

        /// <summary>
        /// The X axis.
        /// </summary>
        public AxisBase XAxis
        {
            get { return (AxisBase)GetValue(XAxisProperty); }
            set { SetValue(XAxisProperty, value); }
        }

        /// <summary>
        /// The (first) Y axis; setting it puts it into YAxes.
        /// </summary>
        public AxisBase YAxis
        {
            get { return (AxisBase)GetValue(YAxisProperty); }
            set { SetValue(YAxisProperty, value); }
        }

        readonly ObservableCollection<AxisBase> xAxes;

        /// <summary>
        /// All Y axes, told apart by their Id.
        /// </summary>
        public ObservableCollection<AxisBase> YAxes
        {
            get { return yAxes; }
        }
        readonly ObservableCollection<AxisBase> yAxes;

        /// <summary>
        /// The mouse behaviour of the chart (a ModifierGroup for several).
        /// </summary>
        public ChartModifierBase ChartModifier
        {
            get { return (ChartModifierBase)GetValue(ChartModifierProperty); }
            set { SetValue(ChartModifierProperty, value); }
        }

        /// <summary>
        /// The series, axes and modifier.
        /// </summary>
        protected override IEnumerator LogicalChildren
        {
            get { return logicalChildren.GetEnumerator(); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Lets go of SeriesSource and of the series.
        /// </summary>
        public void Dispose()
        {
            OnSeriesSourceChanged(SeriesSource, null);
        }

        void OnSeriesSourceChanged(object oldValue, object newValue)
        {
            if (oldValue is INotifyCollectionChanged)
                ((INotifyCollectionChanged)oldValue).CollectionChanged -= SeriesSource_CollectionChanged;
            if (newValue is INotifyCollectionChanged)
                ((INotifyCollectionChanged)newValue).CollectionChanged += SeriesSource_CollectionChanged;
            LoadSeries(newValue as IEnumerable<IChartSeriesViewModel>);
        }

        void SeriesSource_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            LoadSeries(SeriesSource);
        }

        void LoadSeries(IEnumerable<IChartSeriesViewModel> source)
        {
            renderableSeries.Clear();
            if (source == null)
                return;
            foreach (IChartSeriesViewModel item in source)
            {
                item.RenderSeries.DataSeries = item.DataSeries;
                renderableSeries.Add(item.RenderSeries);
            }
        }

        static void ReplaceAxis(ObservableCollection<AxisBase> axes, DependencyPropertyChangedEventArgs e)
        {
            axes.Remove((AxisBase)e.OldValue);
            if (e.NewValue != null)
                axes.Insert(0, (AxisBase)e.NewValue);
        }

        void UpdateLogicalChildren()
        {
            List<object> current = new List<object>();
            current.AddRange(renderableSeries);
            current.AddRange(xAxes);
            current.AddRange(yAxes);
            if (ChartModifier != null)
                current.Add(ChartModifier);
            foreach (object child in logicalChildren)
            {
                if (!current.Contains(child))
                    RemoveLogicalChild(child);
            }
            foreach (object child in current)
            {
                if (!logicalChildren.Contains(child))
                    AddLogicalChild(child);
            }
            logicalChildren = current;
        }

        #endregion

        #region Privates

        List<object> logicalChildren = new List<object>();

        #endregion
    }
}

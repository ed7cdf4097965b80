// Stand-in for SciChart WPF v3 (commercial charting library, served by no registry): chart axes (draw nothing).
using System.ComponentModel;
using System.Windows;

namespace Abt.Controls.SciChart.Visuals.Axes
{
    #region Enums

    /// <summary>
    /// When an axis fits its VisibleRange to the data.
    /// </summary>
    public enum AutoRange
    {
        /// <summary>Once, when first shown.</summary>
        Once,
        /// <summary>Whenever the data change.</summary>
        Always,
        /// <summary>Never: VisibleRange is kept as set.</summary>
        Never
    }

    /// <summary>
    /// The side of the chart an axis stands on.
    /// </summary>
    public enum AxisAlignment
    {
        /// <summary>Left side.</summary>
        Left,
        /// <summary>Right side.</summary>
        Right,
        /// <summary>Bottom side.</summary>
        Bottom
    }

    #endregion

    #region AxisBase

    /// <summary>
    /// An axis of a SciChartSurface; raises PropertyChanged whenever one of its properties changes.
    /// </summary>
    public abstract class AxisBase : FrameworkElement, INotifyPropertyChanged
    {
        /// <summary>
        /// The Id of an axis and of a series' axis when none is given.
        /// </summary>
        public const string DefaultAxisId = "DefaultAxisId";

        #region Dependency properties

        /// <summary>
        /// The Id property.
        /// </summary>
        public static readonly DependencyProperty IdProperty = DependencyProperty.Register(
            "Id", typeof(string), typeof(AxisBase), new PropertyMetadata(DefaultAxisId));

        /// <summary>
        /// The VisibleRange property.
        /// </summary>
        public static readonly DependencyProperty VisibleRangeProperty = DependencyProperty.Register(
            "VisibleRange", typeof(IRange), typeof(AxisBase));

        /// <summary>
        /// The AutoRange property.
        /// </summary>
        public static readonly DependencyProperty AutoRangeProperty = DependencyProperty.Register(
            "AutoRange", typeof(AutoRange), typeof(AxisBase), new PropertyMetadata(AutoRange.Once));

        /// <summary>
        /// The AxisTitle property.
        /// </summary>
        public static readonly DependencyProperty AxisTitleProperty = DependencyProperty.Register(
            "AxisTitle", typeof(string), typeof(AxisBase));

        /// <summary>
        /// The AxisAlignment property.
        /// </summary>
        public static readonly DependencyProperty AxisAlignmentProperty = DependencyProperty.Register(
            "AxisAlignment", typeof(AxisAlignment), typeof(AxisBase), new PropertyMetadata(AxisAlignment.Right));

        /// <summary>
        /// The LabelProvider property.
        /// </summary>
        public static readonly DependencyProperty LabelProviderProperty = DependencyProperty.Register(
            "LabelProvider", typeof(LabelProviderBase), typeof(AxisBase));

        #endregion

        #region Properties

        /// <summary>
        /// The Id series name in their XAxisId/YAxisId.
        /// </summary>
        public string Id
        {
            get { return (string)GetValue(IdProperty); }
            set { SetValue(IdProperty, value); }
        }

        /// <summary>
        /// The range of values shown.
        /// </summary>
        public IRange VisibleRange
        {
            get { return (IRange)GetValue(VisibleRangeProperty); }
            set { SetValue(VisibleRangeProperty, value); }
        }

        /// <summary>
        /// When the axis fits VisibleRange to the data.
        /// </summary>
        public AutoRange AutoRange
        {
            get { return (AutoRange)GetValue(AutoRangeProperty); }
            set { SetValue(AutoRangeProperty, value); }
        }

        /// <summary>
        /// The title shown beside the axis.
        /// </summary>
        public string AxisTitle
        {
            get { return (string)GetValue(AxisTitleProperty); }
            set { SetValue(AxisTitleProperty, value); }
        }

        /// <summary>
        /// The side of the chart the axis stands on.
        /// </summary>
        public AxisAlignment AxisAlignment
        {
            get { return (AxisAlignment)GetValue(AxisAlignmentProperty); }
            set { SetValue(AxisAlignmentProperty, value); }
        }

        /// <summary>
        /// Turns the values into label texts.
        /// </summary>
        public LabelProviderBase LabelProvider
        {
            get { return (LabelProviderBase)GetValue(LabelProviderProperty); }
            set { SetValue(LabelProviderProperty, value); }
        }

        #endregion

        #region INotifyPropertyChanged

        /// <summary>
        /// Raised when a property of the axis changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged for the changed dependency property.
        /// </summary>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(e.Property.Name));
        }

        #endregion
    }

    #endregion

    #region NumericAxis

    /// <summary>
    /// An axis of numbers.
    /// </summary>
    public class NumericAxis : AxisBase
    {
    }

    #endregion

    #region DateTimeAxis

    /// <summary>
    /// An axis of dates and times.
    /// </summary>
    public class DateTimeAxis : AxisBase
    {
        /// <summary>
        /// Creates the axis at the bottom of the chart.
        /// </summary>
        public DateTimeAxis()
        {
            AxisAlignment = AxisAlignment.Bottom;
        }
    }

    #endregion
}

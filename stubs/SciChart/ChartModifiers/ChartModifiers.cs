// Stand-in for SciChart WPF v3 (commercial charting library, served by no registry): mouse modifiers of a chart (inert).
using System.Collections;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Markup;

namespace Abt.Controls.SciChart.ChartModifiers
{
    #region ChartModifierBase

    /// <summary>
    /// A mouse behaviour of a SciChartSurface; enabled or not through IsEnabled.
    /// </summary>
    public abstract class ChartModifierBase : FrameworkElement
    {
    }

    #endregion

    #region ModifierGroup

    /// <summary>
    /// Several modifiers used together.
    /// </summary>
    [ContentProperty("ChildModifiers")]
    public class ModifierGroup : ChartModifierBase
    {
        /// <summary>
        /// Creates an empty group.
        /// </summary>
        public ModifierGroup()
        {
            childModifiers = new ObservableCollection<ChartModifierBase>();
            childModifiers.CollectionChanged += (s, e) =>
            {
                if (e.OldItems != null)
                    foreach (object item in e.OldItems)
                        RemoveLogicalChild(item);
                if (e.NewItems != null)
                    foreach (object item in e.NewItems)
                        AddLogicalChild(item);
            };
        }

        /// <summary>
        /// The modifiers of the group.
        /// </summary>
        public ObservableCollection<ChartModifierBase> ChildModifiers
        {
            get { return childModifiers; }
        }
        readonly ObservableCollection<ChartModifierBase> childModifiers;

        /// <summary>
        /// The modifiers, as logical children (they share the group's DataContext).
        /// </summary>
        protected override IEnumerator LogicalChildren
        {
            get { return childModifiers.GetEnumerator(); }
        }
    }

    #endregion

    #region Modifiers

    /// <summary>
    /// Shows the values of the series under the mouse.
    /// </summary>
    public class RolloverModifier : ChartModifierBase
    {
    }

    /// <summary>
    /// Zooms to the rectangle dragged with the mouse.
    /// </summary>
    public class RubberBandXyZoomModifier : ChartModifierBase
    {
    }

    /// <summary>
    /// Zooms to all the data on double click.
    /// </summary>
    public class ZoomExtentsModifier : ChartModifierBase
    {
    }

    #endregion
}

/*
 * Keeps the lines drawn together on one combined chart and feeds timestamped channel readings into
 * them. CreateNewLine builds a line for a channel, gives it a palette color that no current line
 * uses, grows the chart height and, for on/off channels, registers a pair of state labels.
 * RemoveLine reverses these steps. AddActualData appends at most one point per call, keeps each
 * line's time axis strictly increasing, and turns interrupts, missing readings and error states
 * into NaN gaps. On/off lines share one label provider, and their Y values come from each line's
 * position in SeriesViewModels, so the order of that collection matters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using Melvitia.Turtle.ControlLibrary.Commands;
using System.Windows.Controls;
using System.Windows;
using Abt.Controls.SciChart;
using Abt.Controls.SciChart.Model.DataSeries;
using Abt.Controls.SciChart.Visuals.Axes;
using Abt.Controls.SciChart.Visuals.RenderableSeries;
using System.Windows.Media;
using Melvitia.GUICompoment.MVVMCommon;
using Melvitia.Display.Models;
using Melvitia.CommService.Common.OperationThreads;
using System.Windows.Threading;
using Melvitia.Configuration.Types;
using Melvitia.Turtle.ControlLibrary.Graphs;
using Melvitia.Configuration.Types.DeviceTypes;
using Melvitia.Utils.ConvertUtils;
using Melvitia.Turtle.ControlLibrary.Colors.Graph;

namespace Melvitia.Display.ViewModels.Graphs
{
    /// <summary>
    /// Bindable state for the combined chart. Every setter here returns early on an equal value, so
    /// the view gets no redundant change notifications.
    /// </summary>
    public class AllInOneItemViewModel : ViewModelBase
    {
        #region Constructors

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="AllInOneItemViewModel" />.
        /// </summary>
        /// <param name="aDisplayModel">Модель дисплея.</param>
        public AllInOneItemViewModel(DisplayModel aDisplayModel)
        {
            // The scrollbar and the second Y axis start hidden. The height stays 0 until the first
            // line is added, and the label provider stays null until an on/off channel appears.
            this.displayModel = aDisplayModel;
            this.scrollbarVisibility = Visibility.Collapsed;
            this.y2AxisVisibility = Visibility.Collapsed;
            this.graphPadding = new Thickness(20, 15, 15, 15);
            this.itemHeight = 0;
            this.binLabelProvider = null;
        }

        #endregion

        #region Public Properties, bindable
        
        /// <summary>
        /// Коллекция линий
        /// </summary> 
        public ObservableCollection<IChartSeriesViewModel> SeriesViewModels
        {
            get { return seriesViewModels; }
            set 
            {
                if (this.seriesViewModels == value)
                    return;
                this.seriesViewModels = value;
                OnPropertyChanged("SeriesViewModels");
            }
        }
        /// <summary>
        /// Initialized inline so lines can be added straight away. AddActualData uses each line's
        /// position in this collection to place its on/off values.
        /// </summary>
        ObservableCollection<IChartSeriesViewModel> seriesViewModels = new ObservableCollection<IChartSeriesViewModel>();

        /// <summary>
        /// Видимость горизонтальной полосы прокрутки
        /// </summary>
        public Visibility ScrollbarVisibility
        {
            get { return scrollbarVisibility; }
            set
            {
                if (this.scrollbarVisibility == value)
                    return;
                this.scrollbarVisibility = value;
                OnPropertyChanged("ScrollbarVisibility");
            }
        }
        Visibility scrollbarVisibility;

        /// <summary>
        /// Высота всего объединенного графика
        /// </summary>
        public double ItemHeight
        {
            get { return itemHeight; }
            set
            {
                if (this.itemHeight == value)
                    return;
                this.itemHeight = value;
                OnPropertyChanged("ItemHeight");
            }
        }
        double itemHeight;

        /// <summary>
        /// временной интервал
        /// </summary>
        public IRange DisplayRange
        {
            get { return displayRange; }
            set
            {
                if (this.displayRange == value)
                    return;
                this.displayRange = value;
                OnPropertyChanged("DisplayRange");
            }
        }
        IRange displayRange;

        /// <summary>
        /// Провайдер меток двух булевых значений
        /// </summary>
        public BinarLabelProvider BinLabelProvider
        {
            get { return binLabelProvider; }
            set
            {
                if (this.binLabelProvider == value)
                    return;
                this.binLabelProvider = value;
                OnPropertyChanged("BinLabelProvider");
            }
        }
        BinarLabelProvider binLabelProvider;

        /// <summary>
        /// Состоянае видимости вспомогательной вертикальной оси
        /// </summary>
        public Visibility Y2AxisVisibility
        {
            get { return y2AxisVisibility; }
            set
            {
                if (this.y2AxisVisibility == value)
                    return;
                this.y2AxisVisibility = value;
                OnPropertyChanged("Y2AxisVisibility");
            }
        }
        Visibility y2AxisVisibility;

        /// <summary>
        /// Отступ на графике
        /// </summary>
        public Thickness GraphPadding
        {
            get { return graphPadding; }
            set
            {
                if (this.graphPadding == value)
                    return;
                this.graphPadding = value;
                OnPropertyChanged("GraphPadding");
            }
        }
        Thickness graphPadding;

        /// <summary>
        /// Модель дисплея
        /// </summary>
        public DisplayModel DisplayModel
        {
            get { return displayModel; }
            set
            {
                if (this.displayModel == value)
                    return;
                this.displayModel = value;
                OnPropertyChanged("DisplayModel");
            }
        }
        DisplayModel displayModel;

        #endregion

        #region Privates

        #region Properties

        /// <summary>
        /// Цвета всех линий серии
        /// </summary>
        private List<Color> ActualLineColors
        {
            get 
            {
                // Rebuilt from the current lines on every read, so a color becomes free as soon as
                // its line is removed.
                return SeriesViewModels.Select(w => w.RenderSeries.SeriesColor).ToList();
            }
        }
        #endregion

        #endregion

        #region Methods

        /// <summary>
        /// Создать линию для нового ресурса
        /// </summary>
        /// <param name="channelViewModel"></param>
        /// <returns></returns>
        public IChartSeriesViewModel CreateNewLine(ChannelViewModel channelViewModel)
        {
            // Each channel gets its own renderable line and data series, paired in a
            // ChartSeriesViewModel.
            FastLineRenderableSeries renderableSeries = new FastLineRenderableSeries(); 
            // The FIFO capacity caps the series at 90720 points; once the series is full,
            // appending a point drops the oldest.
            IDataSeries dataSeries = new XyDataSeries<DateTime, double>() { FifoCapacity = 90720 };
            IChartSeriesViewModel line = new ChartSeriesViewModel(dataSeries, renderableSeries);
            // The line joins the collection before its color is chosen. As a result, the
            // Count-based fallback below indexes the new line, and the new line's initial color is
            // already part of ActualLineColors.
            SeriesViewModels.Add(line);

            // Digital lines are drawn as steps. AddActualData later gives them the paired Y values
            // described there.
            renderableSeries.IsDigitalLine = channelViewModel.IsBinar;
            renderableSeries.DataSeries = dataSeries;
            renderableSeries.DataSeries.SeriesName = channelViewModel.GrafLineDescription;
            // These ids bind the line to the chart's axes; every line of this chart uses the same
            // pair.
            renderableSeries.XAxisId = "xAxis";
            renderableSeries.YAxisId = "yAxis";

            // добавим новый цвет
            Color color = GraphLineColors.GetLineColor(SeriesViewModels.Count - 1);
            // The first palette color not used by any current line wins. Only when every palette
            // color is taken does the index-based fallback stay, and colors then repeat. Example:
            // with palette colors A, B, C and lines using A and C, B is picked.
            foreach (Color item in GraphLineColors.GetLineColors())
            {
                if (!ActualLineColors.Contains(item))
                {
                    color = item;
                    break;
                }
            }

            renderableSeries.SeriesColor = color;
            // Height is 80 per line with a floor of 140. One line gives 80, which is raised to
            // 140; two lines give 160; three give 240.
            ItemHeight = 80 * SeriesViewModels.Count;
            if (ItemHeight < 140)
                ItemHeight = 140;
            if (channelViewModel.IsBinar)
            {
                // The provider is created lazily and shared by all on/off lines. Each one appends
                // its true and false labels in the order the lines are created.
                if (BinLabelProvider == null)
                    BinLabelProvider = new BinarLabelProvider();
                BinLabelProvider.AddBinarStates(channelViewModel.BinaryStateTrueDesc, channelViewModel.BinaryStateFalseDesc);
            }
            return line;
        }

        /// <summary>
        /// Удалить линию удаляемого ресурса
        /// </summary>
        /// <param name="svm"></param>
        public void RemoveLine(IChartSeriesViewModel svm)
        {
            // The index must be read before Remove, because IndexOf would return -1 afterwards. It
            // selects which label pair to drop.
            int index = SeriesViewModels.IndexOf(svm);
            // The points are cleared before the line leaves the collection.
            svm.DataSeries.Clear();
            SeriesViewModels.Remove(svm);
            // The cast expects a line built by CreateNewLine. The null check covers the case where
            // no on/off line was ever added, so no provider exists.
            if ((svm.RenderSeries as FastLineRenderableSeries).IsDigitalLine && BinLabelProvider != null)
            {
                BinLabelProvider.RemoveBinarStates(index);
            }
            // Same height rule as in CreateNewLine, so removing the last line leaves 140, not 0.
            ItemHeight = 80 * SeriesViewModels.Count;
            if (ItemHeight < 140)
                ItemHeight = 140;
        }

        /// <summary>
        ///  добавить значение в серию
        /// </summary>
        /// <param name="aSeriesViewModel"></param>
        /// <param name="aValue"></param>
        /// <param name="aIsInterrupt"></param>
        public void AddActualData(IChartSeriesViewModel aSeriesViewModel, ChannelCurrentMeasuredDataDecoded aValue, bool aIsInterrupt)
        {
            // A null reading still produces a point, stamped with the current time.
            DateTime pointDT = aValue != null ? aValue.ValuePCTime : DateTime.Now;
            // An interrupt's time is moved by one second. If it does not fall after the last
            // point, it moves forward; otherwise it moves back. Example: with the last point at
            // 10:00:05, an interrupt at 10:00:05 becomes 10:00:06, and one at 10:00:09 becomes
            // 10:00:08.
            if (aIsInterrupt)
            {
                if (aSeriesViewModel.DataSeries.XMax.CompareTo(pointDT) != -1)
                {
                    pointDT = pointDT.AddSeconds(1);
                }
                else
                    pointDT = pointDT.AddSeconds(-1);
            }
            // A point is appended only if it is later than the current last X, which keeps the
            // series sorted. Late or duplicate timestamps are dropped without notice.
            if (aSeriesViewModel.DataSeries.XMax.CompareTo(pointDT) == -1)
            {
                if ((aSeriesViewModel.RenderSeries as FastLineRenderableSeries).IsDigitalLine)
                {
                    // An interrupt or a missing reading is written as NaN, which leaves a gap in
                    // the line.
                    if (aIsInterrupt || (aValue == null))
                    {
                        (aSeriesViewModel.DataSeries as  IXyDataSeries<DateTime, double>).Append(pointDT, double.NaN);
                    }
                    else
                    {
                        // Each on/off line owns two Y positions: 2·index for false and 2·index+1
                        // for true, split at 0.5. Example: the line at index 1 plots 0.3 as 2 and
                        // 0.9 as 3.
                        int index = SeriesViewModels.IndexOf(aSeriesViewModel);
                        // привязка к линии. Каждой линии - 2 метки, передается координата на графике
                        int y = aValue.Actual.Value < 0.5 ? index * 2 : index * 2 + 1;
                        (aSeriesViewModel.DataSeries as IXyDataSeries<DateTime, double>).Append(pointDT, y);
                    }
                }
                else
                {
                    // Analog lines also show a gap when the reading is in the error state.
                    if (aIsInterrupt || (aValue == null) || aValue.Actual.State == FloatStateEnum.VAL_STATE_ERR)
                    {
                        (aSeriesViewModel.DataSeries as IXyDataSeries<DateTime, double>).Append(pointDT, double.NaN);
                    }
                    else
                    {
                        (aSeriesViewModel.DataSeries as IXyDataSeries<DateTime, double>).Append(pointDT, aValue.Actual.Value);
                    }
                }
            }
        }
        
        #endregion
    }
}

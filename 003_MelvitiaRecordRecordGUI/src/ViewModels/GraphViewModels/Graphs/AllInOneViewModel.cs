using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using Abt.Controls.SciChart;
using Abt.Controls.SciChart.Model.DataSeries;
using Abt.Controls.SciChart.Visuals.RenderableSeries;
using Melvitia.GUICompoment.MVVMCommon;
using Melvitia.Record.RecordDataTypes.DataGridModels.Columns;
using Melvitia.Record.RecordGUI.Models;
using Melvitia.Record.RecordGUI.Resources;
using Melvitia.Reports.Objects;
using Melvitia.Turtle.ControlLibrary.EventHandlers;
using Melvitia.Turtle.ControlLibrary.Graphs;

namespace Melvitia.Record.RecordGUI.ViewModels.GraphViewModels.Graphs
{
    /// <summary>
    /// Graph of all the shown channels in one chart (analog on the left axis, binary on the right),
    /// with its settings, help and print panels.
    /// </summary>
    public class AllInOneViewModel : RecordGraphViewModel
    {
        #region Variables

        private bool isSettingsVisible;

        private bool isHelpVisible;

        private bool isPrintVisible;

        private Visibility optionsVisibility;

        #endregion Variables

        #region Constructors

        /// <summary>
        /// Creates the all-in-one graph.
        /// </summary>
        /// <param name="recordData">The record.</param>
        /// <param name="graphSettingsData">Settings shared by the graphs.</param>
        /// <param name="mainDispatcher">Dispatcher of the user interface thread.</param>
        /// <param name="description">Description of the record, shown in the printed graph.</param>
        /// <param name="series">The channels with their series.</param>
        public AllInOneViewModel(RecordModel recordData, GraphSettingsData graphSettingsData, Dispatcher mainDispatcher, string description, List<KeyValuePair<Channel, SharedSeriesDataItem>> series)
            : base(recordData, graphSettingsData, mainDispatcher, description, series)
        {
            optionsVisibility = Visibility.Visible;
            SeriesSource = new ObservableCollection<IChartSeriesViewModel>();
            BinLabelProvider = new BinarLabelProvider();
            HelpViewModel = new AllInOneHelpViewModel { OnCloseHelp = (s, e) => HideHelp() };
            // Every binary series lies on 0 and 1, so each of the two labels names the state of all binary channels.
            List<SharedSeriesDataItem> binarSeries = GraphItems.Select(item => item.SeriesData).Where(data => data.IsBinar).ToList();
            BinLabelProvider.AddBinarStates(string.Join(" / ", binarSeries.Select(data => data.BinarStateTrueDescription).Distinct()),
                string.Join(" / ", binarSeries.Select(data => data.BinarStateFalseDescription).Distinct()));
            foreach (GraphItemViewModel item in GraphItems)
            {
                item.PropertyChanged += (s, e) =>
                {
                    if (e.PropertyName == "IsVisible")
                    {
                        UpdateSeries();
                    }
                };
            }
            UpdateSeries();
            PrintCommand = new RelayCommand(o =>
            {
                ShowOrExportCharts(StrLocal.FixRecGUIHintBtnGraph, GetChartImage(), false);
                IsPrintVisible = false;
            });
            ClosePrintCommand = new RelayCommand(o => IsPrintVisible = false);
        }

        #endregion Constructors

        #region Events

        /// <summary>
        /// Raised when the settings panel is shown or hidden.
        /// </summary>
        public event BoolChangeEventHandler ChangeIsSettingsVisibleEvent;

        /// <summary>
        /// Raised when the help panel is shown or hidden.
        /// </summary>
        public event BoolChangeEventHandler ChangeIsHelpVisibleEvent;

        /// <summary>
        /// Raised when the print panel is shown or hidden.
        /// </summary>
        public event BoolChangeEventHandler ChangeIsPrintVisibleEvent;

        #endregion Events

        #region Properties

        /// <summary>
        /// Gets the series of the shown channels, as the chart takes them.
        /// </summary>
        public ObservableCollection<IChartSeriesViewModel> SeriesSource { get; private set; }

        /// <summary>
        /// Gets the labels of the binary axis.
        /// </summary>
        public BinarLabelProvider BinLabelProvider { get; private set; }

        /// <summary>
        /// Gets the help panel.
        /// </summary>
        public AllInOneHelpViewModel HelpViewModel { get; private set; }

        /// <summary>
        /// Gets or sets the action run when the shown series change, to show the chart anew.
        /// </summary>
        public Action OnChartUpdate { get; set; }

        /// <summary>
        /// Gets or sets the chart element whose image is printed and exported; the view sets it.
        /// </summary>
        public FrameworkElement ChartView { get; set; }

        /// <summary>
        /// Gets or sets the visibility of the panels over the chart.
        /// </summary>
        public Visibility OptionsVisibility
        {
            get { return optionsVisibility; }
            set
            {
                optionsVisibility = value;
                OnPropertyChanged("OptionsVisibility");
            }
        }

        /// <summary>
        /// Gets or sets whether the settings panel is shown.
        /// </summary>
        public bool IsSettingsVisible
        {
            get { return isSettingsVisible; }
            set
            {
                isSettingsVisible = value;
                OnPropertyChanged("IsSettingsVisible");
                if (ChangeIsSettingsVisibleEvent != null)
                {
                    ChangeIsSettingsVisibleEvent(this, new BoolChangeEventArgs(value));
                }
            }
        }

        /// <summary>
        /// Gets or sets whether the help panel is shown.
        /// </summary>
        public bool IsHelpVisible
        {
            get { return isHelpVisible; }
            set
            {
                isHelpVisible = value;
                OnPropertyChanged("IsHelpVisible");
                if (ChangeIsHelpVisibleEvent != null)
                {
                    ChangeIsHelpVisibleEvent(this, new BoolChangeEventArgs(value));
                }
            }
        }

        /// <summary>
        /// Gets or sets whether the print panel is shown.
        /// </summary>
        public bool IsPrintVisible
        {
            get { return isPrintVisible; }
            set
            {
                isPrintVisible = value;
                OnPropertyChanged("IsPrintVisible");
                if (ChangeIsPrintVisibleEvent != null)
                {
                    ChangeIsPrintVisibleEvent(this, new BoolChangeEventArgs(value));
                }
            }
        }

        /// <summary>
        /// Gets the command printing the graph.
        /// </summary>
        public RelayCommand PrintCommand { get; private set; }

        /// <summary>
        /// Gets the command closing the print panel.
        /// </summary>
        public RelayCommand ClosePrintCommand { get; private set; }

        #endregion Properties

        #region Public methods

        /// <summary>
        /// Shows the settings panel.
        /// </summary>
        public void ShowGraphSettings()
        {
            IsSettingsVisible = true;
        }

        /// <summary>
        /// Hides the settings panel.
        /// </summary>
        public void HideGraphSettings()
        {
            IsSettingsVisible = false;
        }

        /// <summary>
        /// Shows the help panel.
        /// </summary>
        public void ShowHelp()
        {
            IsHelpVisible = true;
        }

        /// <summary>
        /// Hides the help panel.
        /// </summary>
        public void HideHelp()
        {
            IsHelpVisible = false;
        }

        /// <summary>
        /// Shows or hides the print panel.
        /// </summary>
        public void Print()
        {
            IsPrintVisible = !IsPrintVisible;
        }

        /// <summary>
        /// Exports the graph to PDF into the data folder.
        /// </summary>
        public void ExportToPdf()
        {
            ShowOrExportCharts(StrLocal.FixRecGUIHintBtnGraph, GetChartImage(), true);
        }

        #endregion Public methods

        #region Private methods

        /// <summary>
        /// Takes the image of the chart.
        /// </summary>
        private List<ReportChartDataObject> GetChartImage()
        {
            return new List<ReportChartDataObject> { new ReportChartDataObject(Description, RenderImage(ChartView)) };
        }

        /// <summary>
        /// Puts the series of the shown channels into <see cref="SeriesSource"/> (averaged records with their minima and maxima).
        /// </summary>
        private void UpdateSeries()
        {
            MainDispatcher.Invoke(new Action(() =>
            {
                SeriesSource.Clear();
                foreach (GraphItemViewModel item in GraphItems)
                {
                    if (!item.IsVisible)
                    {
                        continue;
                    }

                    string axisId = item.SeriesData.IsBinar ? "binAxis" : "yAxis";
                    foreach (IDataSeries data in item.SeriesData.IsAvgMinMax ? new[] { item.SeriesData.Data, item.SeriesData.DataMin, item.SeriesData.DataMax } : new[] { item.SeriesData.Data })
                    {
                        SeriesSource.Add(new ChartSeriesViewModel(data, new FastLineRenderableSeries
                        {
                            SeriesColor = item.LineColor,
                            PaletteProvider = item.SeriesData.AlarmProvider,
                            IsDigitalLine = item.SeriesData.IsBinar,
                            XAxisId = "xAxis",
                            YAxisId = axisId
                        }));
                    }
                }
            }));
            if (OnChartUpdate != null)
            {
                OnChartUpdate();
            }
        }

        #endregion Private methods
    }
}

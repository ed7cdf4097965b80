using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Abt.Controls.SciChart;
using Melvitia.Record.RecordGUI.Models;
using Melvitia.Reports;
using Melvitia.Reports.Code.Final.Common.Settings;
using Melvitia.Reports.Objects;
using Melvitia.Turtle.ControlLibrary.Colors.Graph;
using Melvitia.Turtle.ControlLibrary.EventHandlers;
using Melvitia.Record.RecordDataTypes.DataGridModels.Columns;

namespace Melvitia.Record.RecordGUI.ViewModels.GraphViewModels.Graphs
{
    /// <summary>
    /// Base of the graphs of a record: the channels shown, the time range shown, printing and export to PDF.
    /// </summary>
    public abstract class RecordGraphViewModel : GraphBaseViewModel
    {
        #region Variables

        private IRange xRange;

        #endregion Variables

        #region Constructors

        /// <summary>
        /// Creates the graph of the channels, showing the whole filtered record.
        /// </summary>
        /// <param name="recordData">The record.</param>
        /// <param name="graphSettingsData">Settings shared by the graphs.</param>
        /// <param name="mainDispatcher">Dispatcher of the user interface thread.</param>
        /// <param name="description">Description of the record, shown in the printed graphs.</param>
        /// <param name="series">The channels with their series.</param>
        protected RecordGraphViewModel(RecordModel recordData, GraphSettingsData graphSettingsData, Dispatcher mainDispatcher, string description, List<KeyValuePair<Channel, SharedSeriesDataItem>> series)
        {
            RecordData = recordData;
            GraphSettingsData = graphSettingsData;
            MainDispatcher = mainDispatcher;
            Description = description;
            for (int i = 0; i < series.Count; i++)
            {
                GraphItems.Add(new GraphItemViewModel(series[i].Key, series[i].Value, GraphLineColors.GetLineColor(i), graphSettingsData));
            }
            ZoomShowAll();
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets the record.
        /// </summary>
        public RecordModel RecordData { get; private set; }

        /// <summary>
        /// Gets the settings shared by the graphs.
        /// </summary>
        public GraphSettingsData GraphSettingsData { get; private set; }

        /// <summary>
        /// Gets the description of the record.
        /// </summary>
        public string Description { get; private set; }

        /// <summary>
        /// Gets or sets the time range shown (in the graph of each channel too).
        /// </summary>
        public IRange XRange
        {
            get { return xRange; }
            set
            {
                xRange = value;
                OnPropertyChanged("XRange");
                foreach (GraphItemViewModel item in GraphItems)
                {
                    item.XRange = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the dialog showing the message of an IO error.
        /// </summary>
        public DialogOkDelegateParam IOExceptionDelegate { get; set; }

        /// <summary>
        /// Gets the dispatcher of the user interface thread.
        /// </summary>
        protected Dispatcher MainDispatcher { get; private set; }

        #endregion Properties

        #region Public methods

        /// <summary>
        /// Shows the whole filtered record.
        /// </summary>
        public void ZoomShowAll()
        {
            ZoomTo(RecordData.FilteredRecordData.MinDateTime, RecordData.FilteredRecordData.MaxDateTime);
        }

        /// <summary>
        /// Shows the time range, widened on each side by a margin.
        /// </summary>
        /// <param name="from">Start of the range.</param>
        /// <param name="to">End of the range.</param>
        /// <param name="marginPercent">Margin on each side, in percent of the range.</param>
        public void ZoomTo(DateTime from, DateTime to, int marginPercent = 0)
        {
            TimeSpan margin = TimeSpan.FromTicks((to - from).Ticks * marginPercent / 100);
            XRange = new DateRange(from - margin, to + margin);
        }

        #endregion Public methods

        #region Protected methods

        /// <summary>
        /// Takes the image of a shown element.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns>The image.</returns>
        protected static System.Drawing.Image RenderImage(FrameworkElement element)
        {
            RenderTargetBitmap bitmap = new RenderTargetBitmap((int)element.ActualWidth, (int)element.ActualHeight, 96, 96, PixelFormats.Pbgra32);
            bitmap.Render(element);
            PngBitmapEncoder encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(bitmap));
            MemoryStream stream = new MemoryStream();
            encoder.Save(stream);
            return System.Drawing.Image.FromStream(stream);
        }

        /// <summary>
        /// Shows the chart report of the images (to print them), or exports it to PDF into the data folder;
        /// an IO error goes to <see cref="IOExceptionDelegate"/>.
        /// </summary>
        /// <param name="title">Title of the report.</param>
        /// <param name="charts">Images with their titles.</param>
        /// <param name="isExport">True to export to PDF, false to show.</param>
        protected void ShowOrExportCharts(string title, List<ReportChartDataObject> charts, bool isExport)
        {
            using (ReportCharts report = new ReportCharts())
            {
                report.Import(
                    title,
                    new ParamsInfoCharts
                    {
                        DeviceNameVisible = true,
                        DeviceNameValue = RecordData.PreparedRecordData.Header.Device.Description,
                        DeviceSerialVisible = true,
                        DeviceSerialValue = RecordData.PreparedRecordData.Header.Device.SerialNumber.ToString(),
                        RecordFileNameVisible = RecordData.VisionData.ReportModel.ShowFileName,
                        RecordFileNameValue = RecordData.SourceFileName,
                        ChartsDescriptionVisible = true,
                        ChartsDescriptionValue = Description
                    },
                    charts);
                try
                {
                    if (isExport)
                    {
                        report.ExportToAdobe(GraphSettingsData.DataFolderPath, Description);
                    }
                    else
                    {
                        report.Show();
                    }
                }
                catch (IOException exc)
                {
                    if (IOExceptionDelegate != null)
                    {
                        IOExceptionDelegate(exc.Message);
                    }
                }
            }
        }

        #endregion Protected methods
    }
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Controls;
using System.Windows.Threading;
using Melvitia.Record.RecordDataTypes.DataGridModels;
using Melvitia.Record.RecordGUI.Models;
using Melvitia.Record.RecordGUI.Resources;
using Melvitia.Record.RecordGUI.ViewModels.GraphViewModels;
using Melvitia.Record.RecordGUI.ViewModels.GraphViewModels.Graphs;
using Melvitia.Record.RecordGUI.ViewModels.StatisticsViewModels;
using Melvitia.Reports;
using Melvitia.Reports.Code.Final.Common.Settings;
using Melvitia.Reports.ReportTotal;
using Melvitia.Turtle.ControlLibrary.Wrappers;
using Melvitia.Types.Companies;

namespace Melvitia.Record.RecordGUI.ViewModels.ExportAndReportViewModels
{
    /// <summary>
    /// The exports and reports of a record, run with what the record viewer hands over.
    /// </summary>
    public class ExportAndReportWrapper
    {
        #region Variables

        private readonly RecordModel recordData;

        private readonly VisionDataModel.VisionDataModel visionData;

        private readonly RecordDataGraphController graphController;

        private readonly StatisticsViewModel statisticsViewModel;

        private readonly Action<IOException> ioException;

        private readonly Action exportGraphAllInOneToPdf;

        private readonly Action exportGraphsByChanToPdf;

        private readonly Func<DateTime?, DateTime?, UserControl> goToGraphsByChan;

        private readonly Action close;

        #endregion Variables

        #region Constructors

        /// <summary>
        /// Creates the exports and reports of a record.
        /// </summary>
        /// <param name="recordData">The record.</param>
        /// <param name="visionData">Data the program shares with its modules.</param>
        /// <param name="graphController">Graphs of the record.</param>
        /// <param name="statisticsViewModel">Statistics of the record, giving the statistics settings.</param>
        /// <param name="exportToDbWrapper">Export to the database; its work gets the <see cref="RecordModel"/>.</param>
        /// <param name="mainDispatcher">Dispatcher of the user interface thread.</param>
        /// <param name="ioException">Shows an IO error.</param>
        /// <param name="exportGraphAllInOneToPdf">Exports the all-in-one graph to PDF.</param>
        /// <param name="exportGraphsByChanToPdf">Exports the channel-by-channel graphs to PDF.</param>
        /// <param name="goToGraphsByChan">Shows all the channel-by-channel graphs zoomed to a range and returns their view.</param>
        /// <param name="close">Closes the export and report dialog.</param>
        public ExportAndReportWrapper(
            RecordModel recordData,
            VisionDataModel.VisionDataModel visionData,
            RecordDataGraphController graphController,
            StatisticsViewModel statisticsViewModel,
            CommandStateProgressWrapper exportToDbWrapper,
            Dispatcher mainDispatcher,
            Action<IOException> ioException,
            Action exportGraphAllInOneToPdf,
            Action exportGraphsByChanToPdf,
            Func<DateTime?, DateTime?, UserControl> goToGraphsByChan,
            Action close)
        {
            this.recordData = recordData;
            this.visionData = visionData;
            this.graphController = graphController;
            this.statisticsViewModel = statisticsViewModel;
            this.ioException = ioException;
            this.exportGraphAllInOneToPdf = exportGraphAllInOneToPdf;
            this.exportGraphsByChanToPdf = exportGraphsByChanToPdf;
            this.goToGraphsByChan = goToGraphsByChan;
            this.close = close;
            ExportToDb = exportToDbWrapper;
            if (exportToDbWrapper != null)
            {
                exportToDbWrapper.PropertyChanged += (s, e) =>
                {
                    if (e.PropertyName == "Error" && exportToDbWrapper.Error is IOException)
                    {
                        mainDispatcher.BeginInvoke(ioException, exportToDbWrapper.Error);
                    }
                };
            }
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets or sets the action asking whether to build a report of a lot of pages (yes action, no action).
        /// </summary>
        public Action<Action<object>, Action<object>> LotOfPagesAction { get; set; }

        /// <summary>
        /// Gets the export to the database, with its state and progress.
        /// </summary>
        public CommandStateProgressWrapper ExportToDb { get; private set; }

        #endregion Properties

        #region Public methods

        /// <summary>
        /// Exports the all-in-one graph to PDF and closes the dialog.
        /// </summary>
        public void ExportGraphAllInOneToPdf()
        {
            exportGraphAllInOneToPdf();
            close();
        }

        /// <summary>
        /// Exports the channel-by-channel graphs to PDF and closes the dialog.
        /// </summary>
        public void ExportGraphsByChanToPdf()
        {
            exportGraphsByChanToPdf();
            close();
        }

        /// <summary>
        /// Shows the total report of the filtered record, with the channel-by-channel charts of its range,
        /// and closes the dialog.
        /// </summary>
        public void ShowTotalReport()
        {
            try
            {
                UserControl view = goToGraphsByChan(recordData.FilteredRecordData.MinDateTime, recordData.FilteredRecordData.MaxDateTime);
                Dictionary<string, ParamsChannel> paramsChannels = new Dictionary<string, ParamsChannel>();
                foreach (KeyValuePair<GraphItemViewModel, System.Drawing.Image> image in graphController.ChanByChanVM.GetChartImages(view))
                {
                    paramsChannels.Add(image.Key.Channel.PropertyNameColumn, new ParamsChannel(string.Empty, string.Empty, false, image.Value));
                }

                using (ReportTotal report = new ReportTotal())
                {
                    report.Import(
                        null,
                        new ParamsGeneral(true),
                        new ParamsCompany(),
                        new ParamsCopyright(),
                        new ParamsStatistics(statisticsViewModel.StatisticsSettingsModel.MKTMeasInFahrenheit, statisticsViewModel.StatisticsSettingsModel.MKTActivationEnergy),
                        paramsChannels,
                        recordData.FilteredRecordData);
                    report.Show();
                }
            }
            catch (IOException exc)
            {
                ioException(exc);
            }
            close();
        }

        /// <summary>
        /// Exports the values of the filtered record to PDF into the data folder and closes the dialog;
        /// a record of more than 500 table pages is exported only when the user agrees.
        /// </summary>
        public void ExportValuesToPdf()
        {
            ExportValues((report, directory, fileName) => report.ExportToAdobe(directory, fileName));
        }

        /// <summary>
        /// Exports the values of the filtered record to Excel into the data folder and closes the dialog;
        /// a record of more than 500 table pages is exported only when the user agrees.
        /// </summary>
        public void ExportValuesToExcel()
        {
            ExportValues((report, directory, fileName) => report.ExportToExcel(directory, fileName));
        }

        /// <summary>
        /// Starts the export of the record to the database.
        /// </summary>
        public void ExportToDatabase()
        {
            ExportToDb.Command.Execute(recordData);
        }

        /// <summary>
        /// Closes the dialog.
        /// </summary>
        public void Close()
        {
            close();
        }

        #endregion Public methods

        #region Private methods

        /// <summary>
        /// Asks first when the table of the filtered record prints to more than 500 pages: yes exports, no stays in the dialog.
        /// </summary>
        /// <param name="export">Exports the report into a folder under a file name.</param>
        private void ExportValues(Action<ReportValues, string, string> export)
        {
            CommonModel data = recordData.FilteredRecordData;
            if ((data.CountColumns < 5 ? 1 : (data.CountColumns / 5)) * (data.CountRows / 40) <= 500)
            {
                ExportValuesAndClose(export);
            }
            else if (LotOfPagesAction != null)
            {
                LotOfPagesAction(o => ExportValuesAndClose(export), o => { });
            }
        }

        /// <summary>
        /// Exports the values of the filtered record, with the info rows of the printed table, and closes the dialog.
        /// </summary>
        /// <param name="export">Exports the report into a folder under a file name.</param>
        private void ExportValuesAndClose(Action<ReportValues, string, string> export)
        {
            CommonModel data = recordData.FilteredRecordData;
            try
            {
                using (ReportValues report = new ReportValues())
                {
                    report.Import(
                        StrLocal.FixRecGUIReportValuesTitle,
                        new ParamsInfoRecord
                        {
                            DeviceNameVisible = true,
                            DeviceNameValue = recordData.PreparedRecordData.Header.Device.Description,
                            DeviceSerialVisible = true,
                            DeviceSerialValue = recordData.PreparedRecordData.Header.Device.SerialNumber.ToString(),
                            RecordFileNameVisible = visionData.ReportModel.ShowFileName,
                            RecordFileNameValue = recordData.SourceFileName,
                            RecordDescriptionVisible = true,
                            RecordDescriptionValue = recordData.RecordData.RecordInfo.Description,
                            RecordDateTimesVisible = true,
                            RecordDateTimeStart = data.MinDateTime,
                            RecordDateTimeEnd = data.MaxDateTime
                        },
                        data);
                    export(report, graphController.GraphSettingsData.DataFolderPath, Path.GetFileNameWithoutExtension(recordData.SourceFileName));
                }
            }
            catch (IOException exc)
            {
                ioException(exc);
            }
            close();
        }

        #endregion Private methods
    }
}

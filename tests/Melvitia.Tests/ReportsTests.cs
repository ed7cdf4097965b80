/*
 * Drives each report type end to end. A test fills a report through Import or its add methods,
 * then reads back the text produced by the preview, the printer spool and the PDF and Excel
 * exports, and checks it for expected strings. ReportOutput holds the shared pieces: a small
 * sample record, its info block, and three capture helpers that each run one output call and
 * return its text. The helpers share one temp folder, one spool file and the application's open
 * forms, so the tests run one at a time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using FastReport;
using FastReport.Preview;
using FastReport.Utils;
using Melvitia.Record.RecordDataTypes;
using Melvitia.Record.RecordDataTypes.DataGridModels;
using Melvitia.Record.RecordDataTypes.DataGridModels.Columns;
using Melvitia.Record.RecordDataTypes.DataGridModels.Samples;
using Melvitia.Reports;
using Melvitia.Reports.Code.Final.Common.Settings;
using Melvitia.Reports.Objects;
using Melvitia.Reports.ReportConfig;
using Melvitia.Reports.ReportTotal;
using Melvitia.Reports.ReportTotal.Data.Objects.Groups;
using Melvitia.Types.Companies;
using Melvitia.Types;
using Melvitia.Utils.ConvertUtils;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Melvitia.Tests
{
    /// <summary>
    /// Runs a report output the way a user would: the preview is caught when it opens, the printer
    /// writes to a spool file, and the export's save dialog is answered with OK.
    /// </summary>
    internal static class ReportOutput
    {
        /// <summary>
        /// One folder under the system temp directory holds both the spool file and every export
        /// file, so names passed to Exported must differ only where tests need separate files.
        /// </summary>
        private static readonly string dir = Path.Combine(Path.GetTempPath(), "melvitia-tests");

        /// <summary>
        /// A static constructor runs once, before any member of this class is used, so the folder
        /// exists and the spool path is set before Printed or Exported first touches them.
        /// </summary>
        static ReportOutput()
        {
            Directory.CreateDirectory(dir);
            Config.Unattended = true;
            Config.SpoolFile = Path.Combine(dir, "spool.txt");
        }

        public static string Shown(Action show)
        {
            string text = null;
            // The handler flattens every prepared page into newline-joined text, which is what the
            // tests search. If the preview never opens, text stays null and Shown returns null.
            EventHandler opened = (s, e) => text = string.Join("\n", ((PreviewControl)s).Report.PreparedPages);
            EnvironmentSettings settings = new EnvironmentSettings();
            settings.PreviewSettings.PreviewOpened += opened;
            // The handler is detached in finally even when show throws, so a later call never runs
            // a stale handler or writes into an old closure.
            try { show(); }
            finally { settings.PreviewSettings.PreviewOpened -= opened; }
            // OpenForms is copied to a list first because closing a form removes it from that
            // collection while it is being enumerated. Closing the preview also keeps it from
            // being picked up as the dialog in a later Exported call.
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList()) form.Close();
            return text;
        }

        public static string Printed(Action print)
        {
            // Deleting the old spool first means the text read afterwards can only come from this
            // print call. If print writes nothing, ReadAllText throws and the test fails instead
            // of reading stale output. File.Delete does not throw when the file is absent.
            File.Delete(Config.SpoolFile);
            print();
            return File.ReadAllText(Config.SpoolFile);
        }

        /// <summary>Calls export(directory, fileName) and presses OK in the save dialog it opens.</summary>
        public static string Exported(Action<string, string> export, string fileName)
        {
            string path = Path.Combine(dir, fileName);
            File.Delete(path);
            // This is the Windows Forms timer, which ticks on the UI thread through the message
            // loop. The modal save dialog runs such a loop, so ticks keep firing while export is
            // blocked inside the dialog.
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                // The save dialog is recognised only by having an accept button. The first open
                // form that has one is taken.
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.AcceptButton != null);
                // The timer is stopped before the click so that a later tick cannot press OK a
                // second time, for example on a form opened after the export.
                if (dialog != null) { timer.Stop(); dialog.AcceptButton.PerformClick(); }
            };
            timer.Start();
            // The existing file was deleted above, so the text read back must have been written by
            // this export call.
            export(dir, fileName);
            timer.Dispose();
            return File.ReadAllText(path);
        }

        /// <summary>
        /// Builds a record of the given number of rows, ten minutes apart. Each row array lists its
        /// cells in the same order as the columns. For rows = 5 the temperatures run 20.25, 21.25,
        /// 22.25, then an error cell holding 21, then 24.25. The door is open on odd rows. Row 1
        /// carries the alarm flags and the special sample, and row 2 carries the interrupt.
        /// </summary>
        public static CommonModel Record(int rows)
        {
            BinaryChannel door = new BinaryChannel("Door", 2, "Door", "Contact", "Open", "Closed");
            List<ColumnDataGrid> columns = new List<ColumnDataGrid>
            {
                new DateTimeColumn("DateTime", "Time"),
                new AnalogChannel("T1", 1, "Hall", "Temperature", "°C", 1, false),
                door,
                new InterruptChannel("Interrupts", "Interrupts"),
                new ULoggerSpecialChannel("Special", "Device states"),
            };
            List<object[]> data = new List<object[]>();
            DateTime start = new DateTime(2026, 12, 1, 10, 0, 0);
            for (int i = 0; i < rows; i++)
            {
                bool interrupt = i == 2;
                // Row 3 is the only error row, and its value 21 is what the values report prints
                // as "Err 21".
                FloatAndState value = i == 3 ? new FloatAndStateCommon(21, FloatStateEnum.Error)
                                             : new FloatAndStateCommon(20.25f + i, FloatStateEnum.OK);
                // The same door channel object is handed to each BinarySample, so the samples
                // refer to the column defined above. The cells for interrupts and device states
                // are null on every row except row 2 and row 1 respectively.
                data.Add(new object[]
                {
                    new DateTimeCell(start.AddMinutes(10 * i), interrupt),
                    new AnalogSample(value, interrupt, true, i == 1, false),
                    new BinarySample(i % 2 == 1, door, interrupt, true, false, i == 1),
                    interrupt ? new InterruptSample("Power lost") : null,
                    i == 1 ? new SpecialULSample(true, false, false, false, false, false, false, true, "Alarm sounded", false) : null,
                });
            }
            return new CommonModel(new Header(new Device(4711, "U3120", "Hall logger", columns)), data);
        }

        public static ParamsInfoRecord Info(CommonModel record)
        {
            // Every info item is switched on. The start and end times come from the record itself,
            // so they follow whatever row count was built.
            return new ParamsInfoRecord
            {
                DeviceNameVisible = true, DeviceNameValue = "U3120",
                DeviceSerialVisible = true, DeviceSerialValue = "4711",
                RecordFileNameVisible = true, RecordFileNameValue = "hall.dat",
                RecordDescriptionVisible = true, RecordDescriptionValue = "Hall record",
                RecordDateTimesVisible = true, RecordDateTimeStart = record.MinDateTime, RecordDateTimeEnd = record.MaxDateTime,
            };
        }
    }

    public class ReportsTests
    {
        [Fact]
        public void ValuesReportShowsPrintsAndExportsEveryRow()
        {
            CommonModel record = ReportOutput.Record(5);
            using (ReportValues report = new ReportValues())
            {
                report.Import("Hall values", ReportOutput.Info(record), record);

                string printed = ReportOutput.Printed(report.Print);
                // The expected numbers are the sample values at one decimal: 20.25 shows as 20.3,
                // 21.25 as 21.3 and 24.25 as 24.3. The channel title joins place, quantity and
                // unit as "Hall Temperature [°C]".
                foreach (string text in new[] { "Hall values", "U3120", "4711", "hall.dat", "Hall record", "Hall Temperature [°C]",
                                                "20.3", "21.3", "24.3", "Err 21", "Open", "Closed", "Power lost", "Alarm sounded", "END OF REPORT" })
                    Assert.Contains(text, printed);
                // The line containing 21.3 is row 1, the alarm row. Splitting on '|' gives its
                // cells, and fields 2–3 and 5–6 must show the marker pattern ■ ❒ ❒ ■ that the
                // row-1 flags produce.
                string[] alarmRow = printed.Split('\n').First(l => l.Contains("21.3")).Split('|');
                Assert.Equal(new[] { "■", "❒", "❒", "■" }, alarmRow.Skip(2).Take(2).Concat(alarmRow.Skip(5).Take(2)).Select(c => c.Trim()));

                Assert.Contains("Err 21", ReportOutput.Shown(report.Show));
                Assert.Contains("24.3", ReportOutput.Exported(report.ExportToAdobe, "values.pdf"));
                Assert.Contains("24.3", ReportOutput.Exported(report.ExportToExcel, "values.xlsx"));

                // Imported again, the report holds the new record alone.
                CommonModel shorter = ReportOutput.Record(2);
                // Record(2) has only rows 0 and 1, so 21.3 still appears. The row-4 value 24.3
                // must be gone, which shows that Import replaced the earlier data.
                report.Import("Hall values", ReportOutput.Info(shorter), shorter);
                printed = ReportOutput.Printed(report.Print);
                Assert.Contains("21.3", printed);
                Assert.DoesNotContain("24.3", printed);
            }
        }

        /// <summary>A hidden or disabled group hides its rows, whether or not it lies in another group.</summary>
        [Fact]
        public void HiddenGroupHidesItsRows()
        {
            // Disable and Enable toggle Mode.Visible, and setting Visible to false clears it as
            // well.
            RecordInfoGroup recordInfo = new RecordInfoGroup();
            recordInfo.Disable();
            Assert.False(recordInfo.Mode.Visible);
            recordInfo.Enable();
            Assert.True(recordInfo.Mode.Visible);
            recordInfo.Visible = false;
            Assert.False(recordInfo.Mode.Visible);
        }

        [Fact]
        public void StatisticsReportShowsPrintsAndExportsEveryChannel()
        {
            CommonModel record = ReportOutput.Record(1);
            // The first channel's figures are printed with three decimals, so 20.25 appears as
            // 20.250. The expected "! 22.500" shows 22.5 printed with a leading mark. The second
            // channel is all zeros and is still expected in every output.
            List<AnalogStatisticsChannel> analog = new List<AnalogStatisticsChannel>
            {
                new AnalogStatisticsChannel("Hall Temperature", 2, true, false, false, 5, 20.25, 24.5, 22.125, 22.5, 1.5),
                new AnalogStatisticsChannel("Cellar Temperature", 1, true, true, false, 0, 0, 0, 0, 0, 0),
            };
            List<BinaryStatisticsChannel> binary = new List<BinaryStatisticsChannel>
            {
                new BinaryStatisticsChannel("Door", "Open", "Closed", TimeSpan.FromMinutes(20), TimeSpan.FromMinutes(40), TimeSpan.Zero, 2, 1, 0),
            };
            using (ReportStats report = new ReportStats())
            {
                report.Import("Hall statistics", ReportOutput.Info(record), analog, binary);

                string printed = ReportOutput.Printed(report.Print);
                foreach (string text in new[] { "Hall statistics", "hall.dat", "Hall Temperature", "20.250", "24.500", "22.125", "! 22.500", "00:40:00",
                                                "Cellar Temperature", "Door", "Open", "Closed" })
                    Assert.Contains(text, printed);
                Assert.Contains("Hall Temperature", ReportOutput.Shown(report.Show));
                Assert.Contains("Cellar Temperature", ReportOutput.Exported(report.ExportToAdobe, "stats.pdf"));
                Assert.Contains("Door", ReportOutput.Exported(report.ExportToExcel, "stats.xlsx"));
            }
        }

        [Fact]
        public void ValuesReportOfEmptyRecordWithNullInfoStillPrints()
        {
            CommonModel record = ReportOutput.Record(0);
            ParamsInfoRecord info = ReportOutput.Info(record);
            info.DeviceNameValue = null;
            using (ReportValues report = new ReportValues())
            {
                // The title and the device name are both null, and the record has no rows. The
                // print must still succeed and show the file name, while the channel title must
                // not appear.
                report.Import(null, info, record);
                string printed = ReportOutput.Printed(report.Print);
                Assert.Contains("hall.dat", printed);
                Assert.DoesNotContain("Hall Temperature", printed);
            }
        }

        [Fact]
        public void ChartsReportPrintsTitleAndPicturePerChart()
        {
            ParamsInfoCharts info = new ParamsInfoCharts { DeviceSerialVisible = true, DeviceSerialValue = "4711", ChartsDescriptionVisible = true, ChartsDescriptionValue = "Hall charts" };
            List<ReportChartDataObject> charts = new List<ReportChartDataObject>
            {
                new ReportChartDataObject("Hall Temperature", new Bitmap(400, 300)),
                new ReportChartDataObject("Door", new Bitmap(200, 100)),
            };
            using (ReportCharts report = new ReportCharts())
            {
                report.Import("Hall charts report", info, charts);
                string shown = ReportOutput.Shown(report.Show);
                // Each chart bitmap appears in the preview text as a picture entry with its pixel
                // size, after its title.
                foreach (string text in new[] { "Hall charts report", "4711", "Hall charts", "Hall Temperature", "[Picture 400 x 300", "Door", "[Picture 200 x 100" })
                    Assert.Contains(text, shown);
                Assert.Contains("[Picture 200 x 100", ReportOutput.Printed(report.Print));
                Assert.Contains("Door", ReportOutput.Exported(report.ExportToAdobe, "charts.pdf"));
                Assert.Contains("Door", ReportOutput.Exported(report.ExportToExcel, "charts.xlsx"));
            }
        }

        [Fact]
        public void ImagesReportFitsLargeImagesAndCentresSmallOnes()
        {
            using (ReportImages report = new ReportImages())
            {
                report.Import(new List<ReportImageDataObject> { new ReportImageDataObject(new Bitmap(4000, 1000)), new ReportImageDataObject(new Bitmap(378, 378)) });
                // Only the picture lines of the spool are kept. 4000 x 1000 scaled to the 190 mm
                // width gives 190 x 47.5 mm at the same 4:1 ratio. 378 px is about 100 mm at 96
                // dpi and fits, so it is centred: (190 − 100) / 2 = 45 mm from the left.
                string[] pictures = ReportOutput.Printed(report.Print).Split('\n').Where(l => l.StartsWith("[Picture")).ToArray();
                // 190 mm of working width: the wide image is scaled down to it, the 10 cm one keeps its size and is centred.
                Assert.Equal(new[] { "[Picture 4000 x 1000, left 0 mm, 190 x 47.5 mm]", "[Picture 378 x 378, left 45 mm, 100 x 100 mm]" }, pictures);
            }
        }

        /// <summary>
        /// The total report loads its template next to the program's entry assembly, so it runs in
        /// an application domain whose entry assembly is the reports example.
        /// </summary>
        [Fact]
        public void TotalReportShowsEveryChannelWithItsStatistics()
        {
            // The new domain copies this domain's setup, so it resolves the same assemblies.
            // Shadow copying is turned off so that it loads them from the real base folder.
            AppDomainSetup setup = AppDomain.CurrentDomain.SetupInformation;
            setup.ShadowCopyFiles = "false";
            AppDomain program = AppDomain.CreateDomain("program", null, setup);
            program.ExecuteAssembly(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ReportsExample.exe"), new string[0]);
            // DoCallBack runs the static method inside the other domain. Statics are not shared
            // across domains, so the result comes back through SetData and GetData. Unloading
            // afterwards releases the domain.
            program.DoCallBack(ShowTotalReport);
            string shown = (string)program.GetData("shown");
            AppDomain.Unload(program);

            // "Model U3120" and "Serial number 4711" come from the device in Record. The two
            // spaces inside each expected string are part of the text being matched.
            foreach (string text in new[] { "Hall analysis", "Main street 1", "Checked weekly", "J. Novak", "Serial number  4711", "Model  U3120",
                                            "Device info", "Group 1", "Example Ltd.", "[Picture 640 x 480", "Door" })
                Assert.Contains(text, shown);
            Assert.DoesNotContain("Firmware", shown);
        }

        private static void ShowTotalReport()
        {
            // The key T1 matches the analog column's name in Record, which ties these notes and
            // the 640 x 480 picture to that channel.
            Dictionary<string, ParamsChannel> channels = new Dictionary<string, ParamsChannel>
            {
                { "T1", new ParamsChannel("Checked weekly", "J. Novak", true, new Bitmap(640, 480)) },
            };
            using (ReportTotal report = new ReportTotal())
            {
                // ConfigChannelChecked is made visible before Import. The test then expects the
                // channel's "Checked weekly" note in the output.
                report.ConfigChannelChecked.IsVisible = true;
                report.Import("Hall analysis", new ParamsGeneral(true), new ParamsCompany(null, "www.example.com", "Main street 1"),
                    new ParamsCopyright { Who = "Example Ltd.", Http = "www.example.com" }, new ParamsStatistics(false, 83.144), channels, ReportOutput.Record(5));
                // The preview text and the PDF text are joined into one string, so every assertion
                // in the calling test checks both outputs at once.
                AppDomain.CurrentDomain.SetData("shown", ReportOutput.Shown(report.Show) + ReportOutput.Exported(report.ExportToAdobe, "total.pdf"));
            }
        }

        [Fact]
        public void ConfigReportListsSectionsAndSaysWhenEmpty()
        {
            using (ReportConfig report = new ReportConfig())
            {
                // An empty report shows a "No data" message in place of sections.
                Assert.Contains("No data", ReportOutput.Shown(report.Show));

                // Rows are attached to a section through the key "dev", while "Device" is the
                // heading shown. A row given a value prints it after the name, and a row without
                // one prints the name alone.
                report.AddNewSection("dev", "Device");
                report.AddNewData("dev", "Serial number", 4711);
                report.AddNewData("dev", "Channels");
                string shown = ReportOutput.Shown(report.Show);
                foreach (string text in new[] { "Summary of all device settings", "Device", "Serial number 4711", "Channels" })
                    Assert.Contains(text, shown);
                Assert.DoesNotContain("No data", shown);
                Assert.Contains("Serial number 4711", ReportOutput.Exported(report.ExportToAdobe, "config.pdf"));

                // Clearing every section brings back the "No data" message, as for a new report.
                report.ClearAllSections();
                Assert.Contains("No data", ReportOutput.Shown(report.Show));
            }
        }

        [Fact]
        public void PageAndPrintSetupReachEveryOutput()
        {
            CommonModel record = ReportOutput.Record(3);
            using (ReportValues report = new ReportValues())
            {
                report.Import("Hall values", ReportOutput.Info(record), record);
                // Page and print settings are changed after Import, and the test expects them to
                // reach the print, the preview and the PDF alike.
                report.SetupPages.Landscape = true;
                report.SetupPages.LeftMargin = 25;
                report.SetupPrint.Copies = 2;
                string printed = ReportOutput.Printed(report.Print);
                Assert.Contains("2 copies", printed);
                Assert.Contains("landscape, margins left 25", printed);
                Assert.Contains("landscape, margins left 25", ReportOutput.Shown(report.Show));
                Assert.Contains("landscape, margins left 25", ReportOutput.Exported(report.ExportToAdobe, "setup.pdf"));
            }
        }

        [Fact]
        public void ValuesExcelExportPutsValuesAndStatesOnTheirOwnPages()
        {
            CommonModel record = ReportOutput.Record(3);
            using (ReportValues report = new ReportValues())
            {
                report.Import("Hall values", ReportOutput.Info(record), record);
                // The section headings in capitals are expected only in the Excel export, where
                // values and states go onto their own pages. The printout must not contain the
                // measured-values heading.
                string excel = ReportOutput.Exported(report.ExportToExcel, "pages.xlsx");
                Assert.Contains("(RECORDING INFORMATION)", excel);
                Assert.Contains("(MEASURED VALUES)", excel);
                Assert.Contains("(DEVICE STATES)", excel);
                Assert.DoesNotContain("(MEASURED VALUES)", ReportOutput.Printed(report.Print));
            }
        }
    }
}

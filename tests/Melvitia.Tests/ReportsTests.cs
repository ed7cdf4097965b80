using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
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
        private static readonly string dir = Path.Combine(Path.GetTempPath(), "melvitia-tests");

        static ReportOutput()
        {
            Directory.CreateDirectory(dir);
            Config.Unattended = true;
            Config.SpoolFile = Path.Combine(dir, "spool.txt");
        }

        public static string Shown(Action show)
        {
            string text = null;
            EventHandler opened = (s, e) => text = string.Join("\n", ((PreviewControl)s).Report.PreparedPages);
            EnvironmentSettings settings = new EnvironmentSettings();
            settings.PreviewSettings.PreviewOpened += opened;
            try { show(); }
            finally { settings.PreviewSettings.PreviewOpened -= opened; }
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList()) form.Close();
            return text;
        }

        public static string Printed(Action print)
        {
            File.Delete(Config.SpoolFile);
            print();
            return File.ReadAllText(Config.SpoolFile);
        }

        /// <summary>Calls export(directory, fileName) and presses OK in the save dialog it opens.</summary>
        public static string Exported(Action<string, string> export, string fileName)
        {
            string path = Path.Combine(dir, fileName);
            File.Delete(path);
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.AcceptButton != null);
                if (dialog != null) { timer.Stop(); dialog.AcceptButton.PerformClick(); }
            };
            timer.Start();
            export(dir, fileName);
            timer.Dispose();
            return File.ReadAllText(path);
        }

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
                FloatAndState value = i == 3 ? new FloatAndStateCommon(21, FloatStateEnum.Error)
                                             : new FloatAndStateCommon(20.25f + i, FloatStateEnum.OK);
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
                foreach (string text in new[] { "Hall values", "U3120", "4711", "hall.dat", "Hall record", "Hall Temperature [°C]",
                                                "20.3", "21.3", "24.3", "Err 21", "Open", "Closed", "Power lost", "Alarm sounded" })
                    Assert.Contains(text, printed);
                string[] alarmRow = printed.Split('\n').First(l => l.Contains("21.3")).Split('|');
                Assert.Equal(new[] { "■", "❒", "❒", "■" }, alarmRow.Skip(2).Take(2).Concat(alarmRow.Skip(5).Take(2)).Select(c => c.Trim()));

                Assert.Contains("Err 21", ReportOutput.Shown(report.Show));
                Assert.Contains("24.3", ReportOutput.Exported(report.ExportToAdobe, "values.pdf"));
                Assert.Contains("24.3", ReportOutput.Exported(report.ExportToExcel, "values.xlsx"));
            }
        }

        [Fact]
        public void StatisticsReportShowsPrintsAndExportsEveryChannel()
        {
            CommonModel record = ReportOutput.Record(1);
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
                report.Import(null, info, record);
                string printed = ReportOutput.Printed(report.Print);
                Assert.Contains("hall.dat", printed);
                Assert.DoesNotContain("Hall Temperature", printed);
            }
        }
    }
}

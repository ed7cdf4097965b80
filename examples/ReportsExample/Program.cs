/*
 * Reports example: does a caller's part for Melvitia.Reports. It reads a small data file named on
 * its command line, imports it into a report and opens the preview, or prints it when asked.
 *
 *   ReportsExample.exe values samples.csv [print]   values report from a CSV of samples
 *   ReportsExample.exe stats statistics.csv [print]  statistics report from rows of statistics
 *   ReportsExample.exe charts|images a.png b.png...  charts or images report of image files
 *   ReportsExample.exe total samples.csv             total report of the same CSV of samples
 *   ReportsExample.exe config config.csv             configuration report: "section;label[;value]" rows
 *
 * samples.csv: the first line names the columns after "Time": A:description:quantity:unit:decimals
 * (analog), B:description:signal:on text:off text (binary) or I:description (interrupts). Each next
 * line holds the time and one value a column; a trailing "!" marks an alarm, "E" followed by a code
 * an error value, and an interrupt cell holds the cause or stays empty.
 * statistics.csv: "A;name;decimals;count;min;max;avg;mkt;std" or
 * "B;name;on text;off text;on seconds;off seconds;interrupt seconds;to on;to off;interrupts".
 * The preview waits until it is closed; FASTREPORT_UNATTENDED=1 lets it return at once.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Drawing;
using System.Linq;
using Melvitia.Record.RecordDataTypes;
using Melvitia.Record.RecordDataTypes.DataGridModels;
using Melvitia.Record.RecordDataTypes.DataGridModels.Columns;
using Melvitia.Record.RecordDataTypes.DataGridModels.Samples;
using Melvitia.Reports;
using Melvitia.Reports.Code.Final.Common.Settings;
using Melvitia.Reports.Objects;
using Melvitia.Reports.ReportConfig;
using Melvitia.Reports.ReportTotal;
using Melvitia.Types.Companies;
using Melvitia.Types;
using Melvitia.Utils.ConvertUtils;

namespace ReportsExample
{
    public static class Program
    {
        private static readonly CultureInfo inv = CultureInfo.InvariantCulture;

        [STAThread]
        private static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: ReportsExample values|stats|total|config FILE [print] | charts|images IMAGE...");
                return 2;
            }

            if (args[0] == "charts" || args[0] == "images")
            {
                List<string> files = args.Skip(1).ToList();
                ReportBase pictures;
                if (args[0] == "charts")
                {
                    ReportCharts charts = new ReportCharts();
                    charts.Import("Charts", new ParamsInfoCharts(), files.Select(f => new ReportChartDataObject(Path.GetFileName(f), Image.FromFile(f))).ToList());
                    pictures = charts;
                }
                else
                {
                    ReportImages images = new ReportImages();
                    images.Import(files.Select(f => new ReportImageDataObject(Image.FromFile(f))).ToList());
                    pictures = images;
                }
                using (pictures) pictures.Show();
                return 0;
            }

            string[] lines = File.ReadAllLines(args[1]).Where(l => l.Trim().Length > 0).ToArray();
            bool print = args.Length > 2 && args[2] == "print";
            ParamsInfoRecord info = new ParamsInfoRecord
            {
                RecordFileNameVisible = true,
                RecordFileNameValue = Path.GetFileName(args[1]),
            };

            if (args[0] == "total")
            {
                using (ReportTotal total = new ReportTotal())
                {
                    total.Import("Record analysis", new ParamsGeneral(true), new ParamsCompany(null, null, null), new ParamsCopyright(),
                        new ParamsStatistics(false, 83.144), new Dictionary<string, ParamsChannel>(), ReadSamples(lines));
                    total.Show();
                }
                return 0;
            }

            if (args[0] == "config")
            {
                using (ReportConfig config = new ReportConfig())
                {
                    HashSet<string> sections = new HashSet<string>();
                    foreach (string[] row in lines.Select(l => l.Split(';')))
                    {
                        if (sections.Add(row[0])) config.AddNewSection(row[0], row[0]);
                        if (row.Length > 2) config.AddNewData(row[0], row[1], row[2]); else config.AddNewData(row[0], row[1]);
                    }
                    config.Show();
                }
                return 0;
            }

            ReportBase report;
            if (args[0] == "values")
            {
                CommonModel record = ReadSamples(lines);
                info.RecordDateTimesVisible = true;
                info.RecordDateTimeStart = record.MinDateTime;
                info.RecordDateTimeEnd = record.MaxDateTime;
                ReportValues values = new ReportValues();
                values.Import("Measured values", info, record);
                report = values;
            }
            else
            {
                ReportStats stats = new ReportStats();
                stats.Import("Statistics", info, ReadAnalogStats(lines), ReadBinaryStats(lines));
                report = stats;
            }

            using (report)
            {
                if (print) report.Print(); else report.Show();
            }
            return 0;
        }

        /// <summary>Reads the CSV of samples described above into a record (the record viewer example reads it too).</summary>
        public static CommonModel ReadSamples(string[] lines)
        {
            List<ColumnDataGrid> columns = new List<ColumnDataGrid> { new DateTimeColumn("DateTime", "Time") };
            string[] heads = lines[0].Split(';');
            for (int i = 1; i < heads.Length; i++)
            {
                string[] h = heads[i].Split(':');
                string name = "Column" + i;
                if (h[0] == "A") columns.Add(new AnalogChannel(name, i, h[1], h[2], h[3], int.Parse(h[4]), false));
                else if (h[0] == "B") columns.Add(new BinaryChannel(name, i, h[1], h[2], h[3], h[4]));
                else columns.Add(new InterruptChannel(name, h[1]));
            }

            List<object[]> rows = new List<object[]>();
            foreach (string line in lines.Skip(1))
            {
                string[] cells = line.Split(';');
                object[] row = new object[columns.Count];
                bool interrupt = columns.Select((c, i) => c is InterruptChannel && cells[i].Trim().Length > 0).Any(x => x);
                row[0] = new DateTimeCell(DateTime.Parse(cells[0], inv), interrupt);
                for (int i = 1; i < columns.Count; i++)
                {
                    string text = cells[i].Trim();
                    bool alarm = text.EndsWith("!");
                    text = text.TrimEnd('!');
                    if (columns[i] is AnalogChannel)
                    {
                        FloatAndState value = text.StartsWith("E")
                            ? new FloatAndStateCommon(float.Parse(text.Substring(1), inv), FloatStateEnum.Error)
                            : new FloatAndStateCommon(float.Parse(text, inv), FloatStateEnum.OK);
                        row[i] = new AnalogSample(value, interrupt, true, alarm, false);
                    }
                    else if (columns[i] is BinaryChannel)
                        row[i] = new BinarySample(text == "1", (BinaryChannel)columns[i], interrupt, true, alarm, false);
                    else if (text.Length > 0)
                        row[i] = new InterruptSample(text);
                }
                rows.Add(row);
            }
            return new CommonModel(new Header(new Device(1234, "Example logger", "Example record", columns)), rows);
        }

        private static List<AnalogStatisticsChannel> ReadAnalogStats(string[] lines)
        {
            return lines.Select(l => l.Split(';')).Where(c => c[0] == "A").Select(c => new AnalogStatisticsChannel(
                c[1], int.Parse(c[2]), false, false, false, uint.Parse(c[3]), D(c[4]), D(c[5]), D(c[6]), D(c[7]), D(c[8]))).ToList();
        }

        private static List<BinaryStatisticsChannel> ReadBinaryStats(string[] lines)
        {
            return lines.Select(l => l.Split(';')).Where(c => c[0] == "B").Select(c => new BinaryStatisticsChannel(
                c[1], c[2], c[3], TimeSpan.FromSeconds(D(c[4])), TimeSpan.FromSeconds(D(c[5])), TimeSpan.FromSeconds(D(c[6])),
                ushort.Parse(c[7]), ushort.Parse(c[8]), ushort.Parse(c[9]))).ToList();
        }

        private static double D(string text)
        {
            return double.Parse(text, inv);
        }
    }
}

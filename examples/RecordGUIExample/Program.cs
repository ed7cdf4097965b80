/*
 * Record viewer example: does the host's part for Melvitia.Record.RecordGUI. It builds a record from
 * the CSV file named on its command line and opens a window showing the record viewer's View (table,
 * graphs, statistics, filter, print, export and report). WPF: it builds here, it runs on Windows.
 *
 *   RecordGUIExample.exe samples.csv      (e.g. examples/ReportsExample/samples.csv)
 *
 * The CSV is the one of the reports example: the first line names the columns after "Time":
 * A:description:quantity:unit:decimals (analog), B:description:signal:on text:off text (binary) or
 * I:description (interrupts); each next line holds the time and one value a column, a trailing "!"
 * marks an alarm, "E" followed by a code an error value, an interrupt cell holds the cause or stays empty.
 * No licence is full here, so the viewer shows its licence restriction for export, report and graph print.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Melvitia.Record.RecordDataTypes.DataGridModels;
using Melvitia.Record.RecordDataTypes.DataGridModels.Columns;
using Melvitia.Record.RecordDataTypes.DataGridModels.Samples;
using Melvitia.Record.RecordGUI;
using Melvitia.Record.RecordGUI.Models;
using Melvitia.RecordCodecs;
using Melvitia.Turtle.ControlLibrary.Wrappers;
using Melvitia.Types;
using Melvitia.Utils.ConvertUtils;

namespace RecordGUIExample
{
    internal static class Program
    {
        private static readonly CultureInfo inv = CultureInfo.InvariantCulture;

        [STAThread]
        private static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                MessageBox.Show("usage: RecordGUIExample FILE.csv");
                return 2;
            }

            string[] lines = File.ReadAllLines(args[0]).Where(l => l.Trim().Length > 0).ToArray();
            RecordData record = new RecordData(new RecordInfo("Example record"), ReadSamples(lines));
            string dataFolder = Path.GetDirectoryName(Path.GetFullPath(args[0]));

            // The program exports to its database; here the filtered rows go to a text file in the data folder.
            CommandStateProgressWrapper exportToDb = new CommandStateProgressWrapper((model, progress) =>
                File.WriteAllLines(Path.Combine(dataFolder, "database.txt"),
                    ((RecordModel)model).FilteredRecordData.Data.Select(row => string.Join(";", row.Select(Text)))));

            Application application = new Application();
            Window window = new Window { Title = "Record viewer example", Width = 1100, Height = 750 };
            RecordGUIControllerCommon viewer = null;
            // The controller builds its views through the dispatcher (Invoke), so it is created off the UI thread.
            Task.Run(() =>
            {
                try
                {
                    viewer = new RecordGUIControllerCommon(record, window.Dispatcher, Path.GetFileName(args[0]),
                        new Melvitia.VisionDataModel.VisionDataModel(), exportToDb, dataFolder);
                }
                catch (Exception exc)
                {
                    window.Dispatcher.Invoke(new Action(() => MessageBox.Show(exc.ToString())));
                    return;
                }
                viewer.IOExceptionDelegate = message => Message(viewer, message, MessageBoxButton.OK);
                viewer.LicenceRestrictionDelegate = () => Message(viewer, "Not available: the licence is not full.", MessageBoxButton.OK);
                viewer.LotOfPagesAction = (yes, no) =>
                {
                    if (Message(viewer, "The table prints on more than 500 pages. Print it?", MessageBoxButton.YesNo)) yes(null); else no(null);
                };
                window.Dispatcher.BeginInvoke(new Action(() => window.Content = viewer.View));
            });
            window.Closed += (sender, e) =>
            {
                if (viewer != null) viewer.Dispose();
            };
            application.Run(window);
            return 0;
        }

        /// <summary>Shows a message (the viewer hides its WinForms table first) and shows the table again.</summary>
        private static bool Message(RecordGUIController viewer, string text, MessageBoxButton buttons)
        {
            bool yes = MessageBox.Show(text, "Record viewer example", buttons) == MessageBoxResult.Yes;
            viewer.SetWinFormsToHidden(false);
            return yes;
        }

        private static string Text(object cell)
        {
            if (cell is DateTimeCell) return ((DateTimeCell)cell).DateTime.ToString("yyyy-MM-dd HH:mm:ss", inv);
            if (cell is AnalogSample) return ((AnalogSample)cell).Value.ToString(null, inv);
            if (cell is InterruptSample) return ((InterruptSample)cell).Cause;
            return cell == null ? string.Empty : cell.ToString();
        }

        /// <summary>Reads the samples CSV the way the reports example does.</summary>
        private static CommonModel ReadSamples(string[] lines)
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
            foreach (string[] cells in lines.Skip(1).Select(l => l.Split(';')))
            {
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
    }
}

/*
 * Record viewer example: does the host's part for Melvitia.Record.RecordGUI. It builds a record from
 * the CSV file named on its command line and opens a window showing the record viewer's View (table,
 * graphs, statistics, filter, print, export and report). WPF: it builds here, it runs on Windows.
 *
 *   RecordGUIExample.exe samples.csv      (e.g. examples/ReportsExample/samples.csv)
 *
 * The CSV is the one of the reports example, read by its ReadSamples.
 * No licence is full here, so the viewer shows its licence restriction for export, report and graph print.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Melvitia.Record.RecordDataTypes.DataGridModels.Samples;
using Melvitia.Record.RecordGUI;
using Melvitia.Record.RecordGUI.Models;
using Melvitia.RecordCodecs;
using Melvitia.Turtle.ControlLibrary.Wrappers;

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
            RecordData record = new RecordData(new RecordInfo("Example record"), ReportsExample.Program.ReadSamples(lines));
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
    }
}

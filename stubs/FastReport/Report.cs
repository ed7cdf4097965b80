// Stand-in for FastReport .NET (commercial report engine, served by no registry): the report, its
// data and parameters, preparation into text pages, preview, the stand-in printer and export.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing.Printing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using FastReport.Data;
using FastReport.Export;
using FastReport.Preview;
using FastReport.Utils;

namespace FastReport
{
    #region Enums
    /// <summary>Which pages are printed.</summary>
    public enum PageRange { All, CurrentPage, PageNumbers }

    /// <summary>Which pages by parity are printed.</summary>
    public enum PrintPages { All, Odd, Even }

    /// <summary>How pages are put on the sheets; kept only.</summary>
    public enum PrintMode { Default }

    /// <summary>Pages per sheet; kept only.</summary>
    public enum PagesOnSheet { One }
    #endregion

    /// <summary>
    /// A report: template pages, registered data, parameters and, after Prepare, the prepared pages
    /// as text (one text a page, starting with a line of paper size, orientation and margins).
    /// </summary>
    public class Report : Base, IDisposable
    {
        #region Fields
        private readonly ObjectCollection<Base> pages;
        private readonly Dictionary<string, DataSourceBase> dataSources = new Dictionary<string, DataSourceBase>();
        private PrintSettings printSettings = new PrintSettings();
        private bool convertNulls = true;
        private List<string> preparedPages = new List<string>();
        private long prepareMilliseconds;

        internal readonly Dictionary<string, object> Parameters = new Dictionary<string, object>();
        internal ReportEngine Engine;
        #endregion

        /// <summary>Creates an empty report.</summary>
        public Report()
        {
            pages = new ObjectCollection<Base>(this);
        }

        #region Properties
        /// <summary>Template pages.</summary>
        public ObjectCollection<Base> Pages { get { return pages; } }
        /// <summary>Print settings.</summary>
        public PrintSettings PrintSettings { get { return printSettings; } }
        /// <summary>Whether Prepare runs twice so that [TotalPages#] is known (0 otherwise).</summary>
        public bool DoublePass { get; set; }
        /// <summary>Whether null values of DataTable columns print as the column type's default.</summary>
        public bool ConvertNulls { get { return convertNulls; } set { convertNulls = value; } }
        /// <summary>Whether graphics are smoothed; kept only.</summary>
        public bool SmoothGraphics { get; set; }
        /// <summary>Text of each prepared page.</summary>
        public List<string> PreparedPages { get { return preparedPages; } }
        #endregion

        #region Data and parameters
        /// <summary>Registers a table under a name (replacing the data of an existing source of that name).</summary>
        public void RegisterData(DataTable data, string name)
        {
            Register(data, name);
        }

        /// <summary>Registers a list under a name; each item is a row, its properties the columns.</summary>
        public void RegisterData(IEnumerable data, string name)
        {
            Register(data, name);
        }

        /// <summary>The data source registered under the name, or null.</summary>
        public DataSourceBase GetDataSource(string name)
        {
            DataSourceBase dataSource;
            dataSources.TryGetValue(name, out dataSource);
            return dataSource;
        }

        /// <summary>Sets (or creates) a parameter, printed by [name].</summary>
        public void SetParameterValue(string name, object value)
        {
            Parameters[name] = value;
        }

        private void Register(object data, string name)
        {
            DataSourceBase dataSource = GetDataSource(name);
            if (dataSource == null) dataSources[name] = new DataSourceBase(name, data);
            else dataSource.Data = data;
        }
        #endregion

        #region Template
        /// <summary>Writes the template (report flags, print settings, pages and their bands) to the stream.</summary>
        public void Save(Stream stream)
        {
            FrxFile.Save(this, stream);
        }

        /// <summary>Replaces the template and parameters by those in the stream; registered data stays.</summary>
        public void Load(Stream stream)
        {
            pages.Clear();
            Parameters.Clear();
            printSettings = new PrintSettings();
            DoublePass = false;
            convertNulls = true;
            SmoothGraphics = false;
            FrxFile.Load(this, stream);
        }

        /// <summary>Loads a template file; backslashes in the path also work where '/' separates folders.</summary>
        public void Load(string fileName)
        {
            using (FileStream stream = File.OpenRead(fileName.Replace('\\', Path.DirectorySeparatorChar)))
            {
                Load(stream);
            }
        }
        #endregion

        #region Output
        /// <summary>Prepares the pages; false when nothing was prepared.</summary>
        public bool Prepare()
        {
            Stopwatch watch = Stopwatch.StartNew();
            Engine = new ReportEngine(this);
            int totalPages = DoublePass ? Engine.Run(0).Count : 0;
            preparedPages = Engine.Run(totalPages);
            Engine = null;
            prepareMilliseconds = watch.ElapsedMilliseconds;
            return preparedPages.Count > 0;
        }

        /// <summary>
        /// Shows the prepared pages in a preview window, raising PreviewOpened first. Modal, or
        /// modeless (returning at once) when Config.Unattended is on.
        /// </summary>
        public void ShowPrepared()
        {
            Form form = new Form();
            form.Text = Config.ReportSettings.ShowPerformance ? string.Format("Preview - prepared in {0} ms", prepareMilliseconds) : "Preview";
            form.Size = new System.Drawing.Size(900, 700);
            PreviewControl preview = new PreviewControl(this, form);
            form.Controls.Add(preview);
            Config.PreviewSettings.OnPreviewOpened(preview);
            preview.BuildToolStrip();
            if (Config.Unattended)
            {
                form.Show();
                return;
            }
            form.ShowDialog();
            form.Dispose();
        }

        /// <summary>
        /// Sends the prepared pages (prepared now if none) to the stand-in printer, which writes
        /// them into Config.SpoolFile: a job line, then each printed page after a form feed line.
        /// With PrintSettings.ShowDialog a print dialog is asked first.
        /// </summary>
        public void Print()
        {
            if (preparedPages.Count == 0) Prepare();
            if (printSettings.ShowDialog && !PrintJobDialog.Ask(printSettings)) return;

            StringBuilder spool = new StringBuilder();
            spool.AppendLine(string.Format("Print job: printer \"{0}\", {1} copies", printSettings.Printer, printSettings.Copies));
            foreach (int index in printSettings.SelectPages(preparedPages.Count))
            {
                spool.AppendLine("\f");
                spool.AppendLine(preparedPages[index]);
            }
            File.WriteAllText(Config.SpoolFile, spool.ToString(), Encoding.UTF8);
        }

        /// <summary>Writes the prepared pages into the file with the exporter.</summary>
        public void Export(ExportBase export, string fileName)
        {
            export.Export(this, fileName);
        }

        /// <summary>Releases the template pages and the registered data; the prepared pages stay.</summary>
        public void Dispose()
        {
            pages.Clear();
            dataSources.Clear();
        }
        #endregion
    }

    /// <summary>Print settings of a report, saved with its template.</summary>
    public class PrintSettings
    {
        #region Fields
        private string printer = string.Empty;
        private string pageNumbers = string.Empty;
        private int copies = 1;
        private bool collate = true;
        private int paperSource = 7;
        private float printOnSheetWidth = 210;
        private float printOnSheetHeight = 297;
        private bool showDialog = true;
        private Duplex duplex = Duplex.Default;
        #endregion

        /// <summary>Printer name (saved only with SavePrinterWithReport).</summary>
        public string Printer { get { return printer; } set { printer = value; } }
        /// <summary>Whether to print into a file; kept only (the stand-in always spools to a file).</summary>
        public bool PrintToFile { get; set; }
        /// <summary>Which pages are printed.</summary>
        public PageRange PageRange { get; set; }
        /// <summary>Pages printed with PageRange.PageNumbers, e.g. "1,3-5".</summary>
        public string PageNumbers { get { return pageNumbers; } set { pageNumbers = value; } }
        /// <summary>Number of copies.</summary>
        public int Copies { get { return copies; } set { copies = value; } }
        /// <summary>Whether copies are printed as whole sets.</summary>
        public bool Collate { get { return collate; } set { collate = value; } }
        /// <summary>Which pages by parity are printed.</summary>
        public PrintPages PrintPages { get; set; }
        /// <summary>Whether pages are printed last to first.</summary>
        public bool Reverse { get; set; }
        /// <summary>Duplex mode; kept only.</summary>
        public Duplex Duplex { get { return duplex; } set { duplex = value; } }
        /// <summary>Paper source; kept only.</summary>
        public int PaperSource { get { return paperSource; } set { paperSource = value; } }
        /// <summary>Print mode; kept only.</summary>
        public PrintMode PrintMode { get; set; }
        /// <summary>Sheet width in millimetres; kept only.</summary>
        public float PrintOnSheetWidth { get { return printOnSheetWidth; } set { printOnSheetWidth = value; } }
        /// <summary>Sheet height in millimetres; kept only.</summary>
        public float PrintOnSheetHeight { get { return printOnSheetHeight; } set { printOnSheetHeight = value; } }
        /// <summary>Pages per sheet; kept only.</summary>
        public PagesOnSheet PagesOnSheet { get; set; }
        /// <summary>Whether the printer name is saved with the template.</summary>
        public bool SavePrinterWithReport { get; set; }
        /// <summary>Whether Print asks with a print dialog first.</summary>
        public bool ShowDialog { get { return showDialog; } set { showDialog = value; } }

        /// <summary>Indexes of the pages to print, in print order, each copy included.</summary>
        internal List<int> SelectPages(int count)
        {
            List<int> selected = new List<int>();
            for (int number = 1; number <= count; number++)
            {
                bool parity = PrintPages == PrintPages.All || (number % 2 == 1) == (PrintPages == PrintPages.Odd);
                if (parity && InRange(number)) selected.Add(number - 1);
            }
            if (Reverse) selected.Reverse();

            List<int> result = new List<int>();
            if (collate)
            {
                for (int copy = 0; copy < copies; copy++) result.AddRange(selected);
            }
            else
            {
                foreach (int index in selected)
                {
                    for (int copy = 0; copy < copies; copy++) result.Add(index);
                }
            }
            return result;
        }

        private bool InRange(int number)
        {
            if (PageRange == PageRange.All) return true;
            if (PageRange == PageRange.CurrentPage) return number == 1;
            foreach (string part in pageNumbers.Split(','))
            {
                string[] bounds = part.Split('-');
                int from, to;
                if (int.TryParse(bounds[0], out from) && int.TryParse(bounds[bounds.Length - 1], out to) && number >= from && number <= to)
                    return true;
            }
            return false;
        }
    }
}

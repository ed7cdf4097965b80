/*
 * Keeps a template report with a single page named pageCommon and makes every output from a fresh
 * copy of it. Show, Print and both export methods create a new Report and let BuildReport load the
 * serialized template into it. Derived classes extend that copy, and it is then prepared, shown,
 * printed or exported, and disposed. Page and print setups act on the template, so changes to them
 * reach every later copy.
 */
using System;
using System.IO;
using System.Windows.Forms;
using FastReport;
using FastReport.Export.Pdf;
using FastReport.Export.OoXML;
using FastReport.Preview;

using EnvironmentSettings = FastReport.EnvironmentSettings;

namespace Melvitia.Reports
{
    public class ReportPure : IDisposable
    {
        #region Properties
        public bool SmoothGraphics
        {
            get { return reportPure.SmoothGraphics; }
            set { reportPure.SmoothGraphics = value; }
        }

        /// <summary>
        /// Both setups wrap the template report, not the per-output copies.
        /// </summary>
        public Melvitia.Reports.Settings.ReportSetupPages SetupPages { get; private set; }
        public Melvitia.Reports.Settings.ReportSetupPrint SetupPrint { get; private set; }
        #endregion

        #region Fields
        private const string pageCommonName = "pageCommon";

        private bool disposed;

        /// <summary>
        /// The template is copied into each output report by BuildReport, and it is disposed
        /// together with this instance.
        /// </summary>
        private Report reportPure;
        private EnvironmentSettings eSettings;
        
        private readonly Object sync = new Object();
        #endregion

        #region Interface methods
        public ReportPure()
        {
            // report init
            reportPure = new Report();
            // With DoublePass, FastReport prepares the report in two passes, which values such as
            // the total page count depend on.
            reportPure.DoublePass = true;
            reportPure.ConvertNulls = false;
            // Printer settings are saved with the report, so the copy serialized by BuildReport
            // keeps them.
            reportPure.PrintSettings.SavePrinterWithReport = true;

            // create page "common"
            ReportPage pageCommon = new ReportPage();
            pageCommon.Name = pageCommonName;
            reportPure.Pages.Add(pageCommon);

            // report setups
            SetupPages = new Melvitia.Reports.Settings.ReportSetupPages(reportPure);
            SetupPrint = new Melvitia.Reports.Settings.ReportSetupPrint(reportPure);

            // report preview settings
            eSettings = new EnvironmentSettings();
            eSettings.PreviewSettings.Buttons = PreviewButtons.Print | PreviewButtons.Find | PreviewButtons.Zoom | PreviewButtons.PageSetup | 
                                                PreviewButtons.Navigator | PreviewButtons.Close;
            eSettings.UIStyle = FastReport.Utils.UIStyle.Office2007Black;

            eSettings.ReportSettings.ShowPerformance = true;
        }

        /// <summary>
        /// On the finalizer path the object is only marked as disposed; the managed report and
        /// settings objects are not touched.
        /// </summary>
        ~ReportPure()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Builds a fresh copy and previews it. showPrinterDialog decides whether printing from the
        /// preview asks for a printer, and nothing is shown if Prepare returns false.
        /// </summary>
        public void Show(bool showPrinterDialog)
        {
            using (Report reportOut = new Report())
            {
                BuildReport(reportOut, false);

                // dialog
                reportOut.PrintSettings.ShowDialog = showPrinterDialog;

                // output
                if (reportOut.Prepare())
                {
                    reportOut.ShowPrepared();
                }
            }
        }

        /// <summary>
        /// The preview defaults to showing the printer dialog, while Print() defaults to printing
        /// directly.
        /// </summary>
        public void Show()
        {
            Show(true);
        }

        public void Print(bool showPrinterDialog)
        {
            using (Report reportOut = new Report())
            {
                BuildReport(reportOut, false);

                // dialog
                reportOut.PrintSettings.ShowDialog = showPrinterDialog;

                // output
                if (reportOut.Prepare())
                {
                    reportOut.Print();
                }
            }
        }

        public void Print()
        {
            Print(false);
        }

        /// <summary>
        /// The report is built only after the user confirms the dialog; cancelling creates no file
        /// and prepares nothing.
        /// </summary>
        public void ExportToAdobe(string directory, string fileName)
        {
            using (PDFExport pdfExport = new PDFExport())
            {
                using (SaveFileDialog saveFileDialog = new SaveFileDialog())
                {
                    saveFileDialog.DefaultExt = @"*.pdf";
                    saveFileDialog.Filter = @"Adobe Acrobat (*.pdf)|*.pdf";
                    saveFileDialog.InitialDirectory = directory;
                    saveFileDialog.RestoreDirectory = true;
                    saveFileDialog.FileName = fileName;
                    if (DialogResult.OK == saveFileDialog.ShowDialog())
                    {
                        using (Report reportOut = new Report())
                        {
                            BuildReport(reportOut, false);
                            if (reportOut.Prepare()) reportOut.Export(pdfExport, saveFileDialog.FileName);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Passes exportToExcel as true to BuildReport. The exporter writes data only, without page
        /// breaks, in a layout that follows the prepared pages.
        /// </summary>
        public void ExportToExcel(string directory, string fileName)
        {
            using (Excel2007Export excelExport = new Excel2007Export())
            {
                excelExport.Wysiwyg = true;
                excelExport.PageBreaks = false;
                excelExport.DataOnly = true;
                
                using (SaveFileDialog saveFileDialog = new SaveFileDialog())
                {
                    saveFileDialog.DefaultExt = @"*.xlsx";
                    saveFileDialog.Filter = @"MS Excel (*.xlsx)|*.xlsx";
                    saveFileDialog.InitialDirectory = directory;
                    saveFileDialog.RestoreDirectory = true;
                    saveFileDialog.FileName = fileName;

                    if (DialogResult.OK == saveFileDialog.ShowDialog())
                    {
                        using (Report reportOut = new Report())
                        {
                            BuildReport(reportOut, true);
                            if (reportOut.Prepare()) reportOut.Export(excelExport, saveFileDialog.FileName);
                        }
                    }
                }
            }
        }
        #endregion

        private void Dispose(bool disposeManaged)
        {
            if (!disposed)
            {
                if (disposeManaged)
                {
                    lock (sync)
                    {
                        if (reportPure != null) reportPure.Dispose();
                        if (eSettings != null) eSettings.Dispose();
                    }
                }

                disposed = true;
            }
        }

        /// <summary>
        /// Copies the template by saving it to a memory stream and loading that stream into the
        /// given report. It then returns that report's common page for derived classes to extend.
        /// </summary>
        protected virtual ReportPage BuildReport(Report report, bool exportToExcel) 
        {
            using (MemoryStream memStream = new MemoryStream())
            {
                reportPure.Save(memStream);

                // Rewinds after Save so that Load reads from the start of the stream.
                memStream.Position = 0;
                report.Load(memStream);
            }

            // find page 'common'
            return FindPageCommon(report);
        }

        /// <summary>
        /// Scans the pages from last to first and returns the first ReportPage named pageCommon
        /// that it finds, or null if there is none. Setting pagesIdx to 0 ends the loop at the next
        /// decrement. With one page, the index starts at 1, page 0 is checked, and the loop stops
        /// at -1.
        /// </summary>
        private ReportPage FindPageCommon(Report report)
        {
            ReportPage result = null;
            
            int pagesIdx = report.Pages.Count;
            while (--pagesIdx >= 0)
            {
                FastReport.Base pageCurrent = report.Pages[pagesIdx];
                if (pageCurrent is ReportPage && pageCurrent.Name.Equals(pageCommonName))
                {
                    pagesIdx = 0;
                    result = pageCurrent as ReportPage;
                }
            }

            return result;
        }
    }
}

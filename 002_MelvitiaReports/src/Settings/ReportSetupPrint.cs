using System;
using System.Drawing.Printing;

using FastReport;

namespace Melvitia.Reports.Settings
{
    /// <summary>
    /// Settings of printing.
    /// </summary>
    public class ReportSetupPrint : ReportSetupBase
    {
        /// <summary>Name of the printer.</summary>
        public string Printer { get { return report.PrintSettings.Printer; } set { report.PrintSettings.Printer = value; } }
        /// <summary>Flag of printing into the file.</summary>
        public bool PrintToFile { get { return report.PrintSettings.PrintToFile; } set { report.PrintSettings.PrintToFile = value; } }

        /// <summary>Range of the report pages.</summary>
        public int PageRange { get { return (int)report.PrintSettings.PageRange; } set { report.PrintSettings.PageRange = (PageRange)value; } }
        /// <summary>Range of the report pages in the text form.</summary>
        public string PageNumbers { get { return report.PrintSettings.PageNumbers; } set { report.PrintSettings.PageNumbers = value; } }
        /// <summary>Count of copies.</summary>
        public int Copies { get { return report.PrintSettings.Copies; } set { report.PrintSettings.Copies = value; } }
        /// <summary>Flag of the ordering the collated copies.</summary>
        public bool Collate { get { return report.PrintSettings.Collate; } set { report.PrintSettings.Collate = value; } }
        /// <summary>Parity of the pages of the printed report.</summary>
        public int PrintPages { get { return (int)report.PrintSettings.PrintPages; } set { report.PrintSettings.PrintPages = (PrintPages)value; } }
        /// <summary>Flag of the reverse ordering of the pages of the printed report.</summary>
        public bool Reverse { get { return report.PrintSettings.Reverse; } set { report.PrintSettings.Reverse = value; } }
        /// <summary>Duplex printing of the paper.</summary>
        public int Duplex { get { return (int)report.PrintSettings.Duplex; } set { report.PrintSettings.Duplex = (Duplex)value; } }
        /// <summary>Paper source.</summary>
        public int PaperSource { get { return report.PrintSettings.PaperSource; } set { report.PrintSettings.PaperSource = value; } }

        /// <summary>Report pages printing modes.</summary>
        public int PrintMode { get { return (int)report.PrintSettings.PrintMode; } set { report.PrintSettings.PrintMode = (PrintMode)value; } }
        /// <summary>Width of print area.</summary>
        public float PrintOnSheetWidth { get { return report.PrintSettings.PrintOnSheetWidth; } set { report.PrintSettings.PrintOnSheetWidth = value; } }
        /// <summary>Height of print area.</summary>
        public float PrintOnSheetHeight { get { return report.PrintSettings.PrintOnSheetHeight; } set { report.PrintSettings.PrintOnSheetHeight = value; } }
        /// <summary>raster of the printed pages.</summary>
        public int PagesOnSheet { get { return (int)report.PrintSettings.PagesOnSheet; } set { report.PrintSettings.PagesOnSheet = (PagesOnSheet)value; } }


        // Constructor with the related report.
        internal ReportSetupPrint(Report report)
            : base(report)
        {
        }
    }
}

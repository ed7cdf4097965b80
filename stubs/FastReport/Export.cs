// Stand-in for FastReport .NET (commercial report engine, served by no registry): exporters that write
// the prepared pages' text into the file (no real PDF or XLSX writer).
using System;
using System.ComponentModel;
using System.IO;
using System.Text;

namespace FastReport.Export
{
    /// <summary>Writes the prepared pages of a report into a file.</summary>
    public abstract class ExportBase : Component
    {
        internal virtual bool PageSeparators { get { return true; } }

        internal void Export(Report report, string fileName)
        {
            string separator = PageSeparators ? Environment.NewLine + "\f" : string.Empty;
            File.WriteAllText(fileName, string.Join(separator + Environment.NewLine, report.PreparedPages), Encoding.UTF8);
        }
    }
}

namespace FastReport.Export.Pdf
{
    /// <summary>"PDF" export: the prepared pages' text, pages separated by a form feed line.</summary>
    public class PDFExport : ExportBase { }
}

namespace FastReport.Export.OoXML
{
    /// <summary>"Excel 2007" export: the prepared pages' text, form feed lines only with PageBreaks.</summary>
    public class Excel2007Export : ExportBase
    {
        private bool pageBreaks = true;

        /// <summary>Whether the layout follows the pages; kept only.</summary>
        public bool Wysiwyg { get; set; }
        /// <summary>Whether pages are separated by a form feed line.</summary>
        public bool PageBreaks { get { return pageBreaks; } set { pageBreaks = value; } }
        /// <summary>Whether only data bands are exported; kept only.</summary>
        public bool DataOnly { get; set; }

        internal override bool PageSeparators { get { return pageBreaks; } }
    }
}

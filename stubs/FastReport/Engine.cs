// Stand-in for FastReport .NET (commercial report engine, served by no registry): preparation of a
// report into pages of plain text. No layout engine: every object prints as text lines.
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using FastReport.Data;
using FastReport.Format;
using FastReport.Table;
using FastReport.Utils;

namespace FastReport
{
    /// <summary>
    /// One preparation pass. Each template page starts a prepared page: page header, report title,
    /// then its bands in order (a DataBand once per row of its data source, or once without one;
    /// a DataBand among a band's objects is nested and may name a path below the outer row, e.g.
    /// "Sections.Data"), the page footer last. Events: band BeforeLayout and BeforePrint, object
    /// BeforePrint and AfterData, table ManualBuild. A text prints as its lines, a table as one
    /// line per printed row (cells padded and joined by " | "), a picture as "[Picture W x H]".
    /// A page holds (working height / 5 mm) lines less one per page footer object, then the next
    /// prepared page begins.
    /// </summary>
    internal class ReportEngine
    {
        #region Fields
        private const float LineMillimeters = 5f;
        private static readonly Regex expression = new Regex(@"\[([^\[\]]+)\]");

        private readonly Report report;
        /// <summary>Sources of nested DataBands over a path below the outer row, by path.</summary>
        private readonly Dictionary<string, DataSourceBase> nested = new Dictionary<string, DataSourceBase>();
        private List<string> pages;
        private List<string> lines;
        private ReportPage page;
        private int pageNo;
        private int totalPages;
        private int bodyStart;
        #endregion

        internal ReportEngine(Report report)
        {
            this.report = report;
        }

        /// <summary>Prepares all pages; totalPages is what [TotalPages#] prints.</summary>
        internal List<string> Run(int totalPages)
        {
            this.totalPages = totalPages;
            pages = new List<string>();
            pageNo = 0;
            List<ReportPage> templatePages = new List<ReportPage>();
            foreach (Base b in report.Pages)
            {
                if (b is ReportPage) templatePages.Add(b as ReportPage);
            }
            for (int i = 0; i < templatePages.Count; i++)
            {
                page = templatePages[i];
                StartPage();
                if (page.ReportTitle != null) PrintBand(page.ReportTitle, AddLine, null);
                foreach (BandBase band in new List<BandBase>(page.Bands)) PrintBand(band, AddLine, null);
                EndPage(i == templatePages.Count - 1);
            }
            return pages;
        }

        #region Pages
        private void StartPage()
        {
            pageNo++;
            lines = new List<string>();
            if (page.PageHeader != null) PrintBand(page.PageHeader, lines.Add, totalPages > 0 && pageNo == totalPages);
            bodyStart = lines.Count;
        }

        private void EndPage(bool last)
        {
            if (page.PageFooter != null) PrintBand(page.PageFooter, lines.Add, last);
            StringBuilder text = new StringBuilder();
            text.AppendLine(string.Format(CultureInfo.InvariantCulture,
                "Page {0} ({1}): paper {2} x {3} mm, {4}, margins left {5}, top {6}, right {7}, bottom {8} mm",
                pageNo, page.Name, page.PaperWidth, page.PaperHeight, page.Landscape ? "landscape" : "portrait",
                page.LeftMargin, page.TopMargin, page.RightMargin, page.BottomMargin));
            foreach (string line in lines) text.AppendLine(line);
            pages.Add(text.ToString());
        }

        private void AddLine(string line)
        {
            int capacity = (int)((page.PaperHeight - page.TopMargin - page.BottomMargin) / LineMillimeters) -
                           (page.PageFooter == null ? 0 : page.PageFooter.Objects.Count);
            if (lines.Count >= capacity && lines.Count > bodyStart)
            {
                EndPage(false);
                StartPage();
            }
            lines.Add(line);
        }

        /// <summary>With a page header or footer, lastPage tells whether this is the last page; else null.</summary>
        private bool PrintsOn(PrintOn printOn, bool? lastPage)
        {
            if (lastPage == null) return true;
            bool first = pageNo == 1;
            if (first && lastPage.Value) return (printOn & PrintOn.SinglePage) != 0;
            return (first && (printOn & PrintOn.FirstPage) != 0) ||
                   (lastPage.Value && (printOn & PrintOn.LastPage) != 0) ||
                   (!first && !lastPage.Value && (printOn & (pageNo % 2 == 1 ? PrintOn.OddPages : PrintOn.EvenPages)) != 0);
        }
        #endregion

        #region Bands and objects
        private void PrintBand(BandBase band, Action<string> emit, bool? lastPage)
        {
            DataBand dataBand = band as DataBand;
            if (dataBand == null || string.IsNullOrEmpty(dataBand.DataSourceName))
            {
                PrintBandOnce(band, emit, lastPage);
                return;
            }

            string name = dataBand.DataSourceName;
            DataSourceBase dataSource = dataBand.DataSource ?? report.GetDataSource(name);
            bool isNested = dataSource == null;
            if (isNested)
            {
                object rows;
                TryResolve(name, out rows);
                dataSource = new DataSourceBase(name, rows);
                nested[name] = dataSource;
            }
            dataSource.Enabled = true;
            dataSource.Init();
            if (!dataSource.HasMoreRows)
            {
                foreach (ChildBand child in band.Objects.OfType<ChildBand>().Where(c => c.PrintIfDatabandEmpty)) PrintBandOnce(child, emit, lastPage);
            }
            for (; dataSource.HasMoreRows; dataSource.Next()) PrintBandOnce(band, emit, lastPage);
            if (isNested) nested.Remove(name);
        }

        private void PrintBandOnce(BandBase band, Action<string> emit, bool? lastPage)
        {
            if (!IsVisible(band)) return;
            band.OnBeforeLayout();
            band.OnBeforePrint();
            foreach (ReportComponentBase obj in new List<ReportComponentBase>(band.Objects))
            {
                if (!PrintsOn(obj.PrintOn, lastPage) || (!(obj is BandBase) && !IsVisible(obj))) continue;
                if (obj is ChildBand && (obj as ChildBand).PrintIfDatabandEmpty) continue;
                if (obj is BandBase)
                {
                    PrintBand(obj as BandBase, emit, lastPage);
                    continue;
                }
                obj.OnBeforePrint();
                if (obj is TableObject) PrintTable(obj as TableObject, emit);
                else if (obj is TextObject) PrintText(obj as TextObject, emit);
                else if (obj is PictureObject) PrintPicture(obj as PictureObject, emit);
            }
        }

        private bool IsVisible(ReportComponentBase obj)
        {
            object value;
            Match match = expression.Match(obj.VisibleExpression ?? string.Empty);
            return !match.Success || (TryResolve(match.Groups[1].Value, out value) && value is bool && (bool)value);
        }

        private void PrintText(TextObject text, Action<string> emit)
        {
            string result = Evaluate(text);
            text.OnAfterData();
            if (result.Length == 0 && text.CanShrink) return;
            foreach (string line in result.Replace("\r\n", "\n").Split('\n')) emit(line);
        }

        private void PrintPicture(PictureObject picture, Action<string> emit)
        {
            object value;
            if (!string.IsNullOrEmpty(picture.DataColumn) && TryResolve(picture.DataColumn, out value))
            {
                string path = value as string;
                picture.Image = value is Image ? value as Image : path != null && File.Exists(path) ? Image.FromFile(path) : null;
            }
            picture.OnAfterData();
            if (picture.Image != null)
                emit(string.Format(CultureInfo.InvariantCulture, "[Picture {0} x {1}, left {2:0.#} mm, {3:0.#} x {4:0.#} mm]", picture.Image.Width, picture.Image.Height,
                    picture.Left / Units.Millimeters, picture.Width / Units.Millimeters, picture.Height / Units.Millimeters));
        }

        private void PrintTable(TableObject table, Action<string> emit)
        {
            table.Build();
            int[] widths = new int[table.ColumnCount];
            foreach (string[] row in table.PrintedRows)
            {
                for (int i = 0; i < row.Length; i++) widths[i] = Math.Max(widths[i], row[i].Length);
            }
            foreach (string[] row in table.PrintedRows)
            {
                string[] padded = new string[row.Length];
                for (int i = 0; i < row.Length; i++) padded[i] = row[i].PadRight(widths[i]);
                emit(string.Join(" | ", padded).TrimEnd());
            }
        }
        #endregion

        #region Expressions
        /// <summary>
        /// The object's text with each bracketed expression that names something replaced by its
        /// formatted value; Value gets the last such value. Unknown expressions stay as written.
        /// </summary>
        internal string Evaluate(TextObject text)
        {
            text.Value = null;
            if (!text.AllowExpressions) return text.Text ?? string.Empty;
            return expression.Replace(text.Text ?? string.Empty, delegate (Match match)
            {
                object value;
                if (!TryResolve(match.Groups[1].Value, out value)) return match.Value;
                text.Value = value;
                if (value == null || value is DBNull) return string.Empty;
                return text.Format != null ? text.Format.FormatValue(value) : Convert.ToString(value);
            });
        }

        /// <summary>
        /// Page#, TotalPages#, Date, a parameter, or Source.Column / Source.Property.Path read from
        /// the current row of a nested band's source or of a registered data source.
        /// </summary>
        private bool TryResolve(string name, out object value)
        {
            if (name == "Page#") value = pageNo;
            else if (name == "TotalPages#") value = totalPages;
            else if (name == "Date") value = DateTime.Now;
            else if (!report.Parameters.TryGetValue(name, out value))
            {
                string[] parts = name.Split('.');
                for (int count = parts.Length - 1; count > 0; count--)
                {
                    string sourceName = string.Join(".", parts, 0, count);
                    DataSourceBase dataSource;
                    if (nested.TryGetValue(sourceName, out dataSource) || (dataSource = report.GetDataSource(sourceName)) != null)
                        return Walk(dataSource.CurrentRow, parts, count, out value);
                }
                return false;
            }
            return true;
        }

        private bool Walk(object obj, string[] parts, int start, out object value)
        {
            value = obj;
            for (int i = start; i < parts.Length && value != null && !(value is DBNull); i++)
            {
                DataRow row = value as DataRow;
                if (row != null)
                {
                    DataColumn column = row.Table.Columns[parts[i]];
                    if (column == null) return false;
                    value = row[column];
                    if (value is DBNull && report.ConvertNulls)
                        value = column.DataType == typeof(string) ? string.Empty : column.DataType.IsValueType ? Activator.CreateInstance(column.DataType) : null;
                    continue;
                }
                PropertyInfo property = value.GetType().GetProperty(parts[i]);
                FieldInfo field = value.GetType().GetField(parts[i]);
                if (property == null && field == null) return false;
                value = property != null ? property.GetValue(value, null) : field.GetValue(value);
            }
            return true;
        }
        #endregion
    }
}

/*
 * Adds a title band, a page footer and a two-column parameter info table to the common page of
 * each freshly built report. Each part is included only when its constructor flag is set or its
 * row count is above zero. Derived classes set headerTitle and fill infoTable before any output.
 * They register their data before calling this BuildReport, then append their own bands to the
 * page it returns. Band and column widths are set again at layout and print time from the page's
 * paper size and margins, so page setup made before preparation is followed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using FastReport;
using FastReport.Data;
using FastReport.Preview;
using FastReport.Table;
using FastReport.Utils;
using Melvitia.Reports.Resources;

using InfoRow = System.Collections.Generic.KeyValuePair<string, string>;

namespace Melvitia.Reports
{
    public class ReportBase : ReportPure
    {
        #region Fields
        private bool hasHeader;
        private bool hasFooter;

        /// <summary>
        /// Zero leaves the info table out of the report entirely.
        /// </summary>
        private int infoRowsCount;
        /// <summary>
        /// Width of the head column in report units. The value column gets whatever is left of the
        /// working width.
        /// </summary>
        private float infoHeadWidth;

        /// <summary>
        /// A null title prints as empty text.
        /// </summary>
        protected string headerTitle;
        /// <summary>
        /// Indexed [row, column] and always sized [infoRowsCount, 2] by the constructor, so column
        /// 0 is the label and column 1 the value. Null entries print as empty cells.
        /// </summary>
        protected string[,] infoTable;
        #endregion


        public ReportBase(bool hasHeader, bool hasFooter, int infoRowsCount, float infoHeadWidth)
        {
            this.hasHeader = hasHeader;
            this.hasFooter = hasFooter;
            this.infoRowsCount = infoRowsCount;
            this.infoHeadWidth = infoHeadWidth;

            headerTitle = null;
            infoTable = new string[infoRowsCount, 2];
        }

        /// <summary>
        /// Gives every column but the last a width of infoHeadWidth, and gives the last column the
        /// rest. Example: 210 mm paper with 10 mm margins leaves 190 mm, so a 3.91 cm head column
        /// leaves 15.09 cm for the value column. Rows may grow only up to one page's working
        /// height.
        /// </summary>
        private void TableInfoBeforePrintEvent(object sender, EventArgs e)
        {
            if (sender is TableObject)
            {
                TableObject tableInfo = sender as TableObject;
                if (tableInfo.Page is ReportPage)
                {
                    ReportPage page = tableInfo.Page as ReportPage;
                    
                    // PaperWidth and the margins are in millimetres, and multiplying by
                    // Units.Millimeters converts them to the units used for object sizes.
                    float pageWorkingAreaWidth = Units.Millimeters * (page.PaperWidth - page.LeftMargin - page.RightMargin);
                    float pageWorkingAreaHeight = Units.Millimeters * (page.PaperHeight - page.TopMargin - page.BottomMargin);
                    
                    int colIdx = 0;
                    foreach (FastReport.Base b in tableInfo.ChildObjects)
                    {
                        if (b is TableColumn)
                        {
                            TableColumn tableColumn = b as TableColumn;

                            if (colIdx < tableInfo.ColumnCount - 1)
                            {
                                tableColumn.MaxWidth = infoHeadWidth;
                                tableColumn.Width = infoHeadWidth;
                            }
                            else
                            {
                                tableColumn.MaxWidth = pageWorkingAreaWidth - infoHeadWidth;
                                tableColumn.Width = pageWorkingAreaWidth - infoHeadWidth;
                            }

                            ++colIdx;
                        }
                        else if (b is TableRow)
                        {
                            (b as TableRow).MaxHeight = pageWorkingAreaHeight;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Looks up a data source already registered on this report under the given name. It
        /// enables that source so preparation reads it, and binds the band to it so the band prints
        /// once per item.
        /// </summary>
        protected static void SetDataSource(Report report, DataBand band, string dataSourceName)
        {
            DataSourceBase dataSource = report.GetDataSource(dataSourceName);
            dataSource.Enabled = true;
            band.DataSource = dataSource;
        }

        protected void TableBeforePrintEventForExcel(object sender, EventArgs e)
        {
            if (sender is TableObject)
            {
                TableObject table = sender as TableObject;
                if (table.Page is ReportPage)
                {
                    ReportPage page = table.Page as ReportPage;

                    // widen the paper so that the whole table fits
                    float requiredPaperWidth = table.Width / Units.Millimeters + page.LeftMargin + page.RightMargin;
                    if (page.PaperWidth < requiredPaperWidth)
                    {
                        page.PaperWidth = requiredPaperWidth;
                    }
                }
            }
        }

        /// <summary>
        /// Stretches any band placed on a page to the full working width each time the band is laid
        /// out. Objects anchored left and right then follow the current paper size instead of their
        /// design-time width.
        /// </summary>
        protected void BandBeforeLayoutEvent(object sender, EventArgs e)
        {
            if (sender is BandBase)
            {
                BandBase band = sender as BandBase;
                if (band.Parent is ReportPage)
                {
                    ReportPage page = band.Parent as ReportPage;
                    band.Width = Units.Millimeters * (page.PaperWidth - page.LeftMargin - page.RightMargin);
                }
            }
        }

        /// <summary>
        /// Copies the template through the base class, then adds the title band, the footer band
        /// and the info data band in that order.
        /// </summary>
        protected override ReportPage BuildReport(Report report, bool exportToExcel)
        {
            ReportPage commonPage = base.BuildReport(report, exportToExcel);

            if (hasHeader)
            {
                ReportTitleBand reportTitleBand = new ReportTitleBand();
                reportTitleBand.Name = "titleMain";

                reportTitleBand.CanGrow = true;
                reportTitleBand.CanShrink = true;
                reportTitleBand.BeforeLayout += new EventHandler(BandBeforeLayoutEvent);
                commonPage.ReportTitle = reportTitleBand;

                TextObject textMainTitle = new TextObject();
                textMainTitle.Name = "textMainTitle";

                textMainTitle.AllowExpressions = false;
                textMainTitle.CanGrow = true;
                textMainTitle.CanShrink = true;

                textMainTitle.Anchor = (AnchorStyles.Left | AnchorStyles.Right) | AnchorStyles.Top;
                textMainTitle.Left = 0.0f * Units.Centimeters;
                textMainTitle.Top = 0.0f * Units.Centimeters;
                // Uses the band's design-time width; the left and right anchors stretch the text
                // when BandBeforeLayoutEvent widens the band.
                textMainTitle.Width = reportTitleBand.Width;
                textMainTitle.Height = 0.68f * Units.Centimeters;
                textMainTitle.HorzAlign = HorzAlign.Center;
                textMainTitle.VertAlign = VertAlign.Center;

                textMainTitle.Font = new Font("Tahoma", 14, FontStyle.Bold);
                textMainTitle.Text = headerTitle ?? string.Empty;

                reportTitleBand.Objects.Add(textMainTitle);

                // Sets the band height from the objects it now contains.
                reportTitleBand.Height = reportTitleBand.CalcHeight();
            }

            if (hasFooter)
            {
                // page footer
                PageFooterBand pageFooterBand = new PageFooterBand();
                pageFooterBand.Name = "footerMain";
                pageFooterBand.CanGrow = true;
                pageFooterBand.CanShrink = true;

                pageFooterBand.BeforeLayout += new EventHandler(BandBeforeLayoutEvent);
                commonPage.PageFooter = pageFooterBand;

                // page num
                TextObject textPageNum = new TextObject();
                textPageNum.Name = "textPageNum";

                textPageNum.CanGrow = true;
                textPageNum.CanShrink = true;

                textPageNum.WordWrap = false;

                textPageNum.Left = 0.0f * Units.Centimeters;
                textPageNum.Top = 0.5f * Units.Centimeters;
                textPageNum.Width = 5.0f * Units.Centimeters;
                textPageNum.Height = 0.4f * Units.Centimeters;
                textPageNum.VertAlign = VertAlign.Center;

                textPageNum.Font = new Font("Tahoma", 8, FontStyle.Regular);
                // Expressions stay enabled, so any bracketed expressions in the localized format
                // text are filled in during preparation.
                textPageNum.Text = StrLocal.FmtReportsBasePageNumber;

                pageFooterBand.Objects.Add(textPageNum);

                pageFooterBand.Height = pageFooterBand.CalcHeight();

                // date time
                TextObject textDateTime = new TextObject();
                textDateTime.Name = "textDateTime";

                textDateTime.CanGrow = true;
                textDateTime.CanShrink = true;

                textDateTime.WordWrap = false;

                textDateTime.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                textDateTime.Left = 5.0f * Units.Centimeters;
                textDateTime.Top = 0.5f * Units.Centimeters;
                // Spans the gap between the two 5 cm side boxes. With a 19 cm working width it
                // starts at 5 cm and is 9 cm wide.
                textDateTime.Width = Units.Millimeters * (commonPage.PaperWidth - commonPage.LeftMargin - commonPage.RightMargin) - 5.0f * Units.Centimeters - 5.0f * Units.Centimeters;
                textDateTime.Height = 0.4f * Units.Centimeters;
                textDateTime.HorzAlign = HorzAlign.Center;
                textDateTime.VertAlign = VertAlign.Center;

                textDateTime.Font = new Font("Tahoma", 8, FontStyle.Regular);
                textDateTime.Text = StrLocal.FmtReportsBaseDateTime;

                pageFooterBand.Objects.Add(textDateTime);

                pageFooterBand.Height = pageFooterBand.CalcHeight();

                // end report
                TextObject textEndReport = new TextObject();
                textEndReport.Name = "textEndReport";

                textEndReport.AllowExpressions = false;
                // Printed on the last page, or on the only one, marking the end of the report;
                // expressions are off, so the text prints as given.
                textEndReport.PrintOn = PrintOn.LastPage | PrintOn.SinglePage;
                textEndReport.CanGrow = true;
                textEndReport.CanShrink = true;

                textEndReport.WordWrap = false;

                textEndReport.Anchor = AnchorStyles.Top | AnchorStyles.Right;
                // Placed against the right edge of the working area: with a 19 cm working width it
                // runs from 14 cm to 19 cm.
                textEndReport.Left = Units.Millimeters * (commonPage.PaperWidth - commonPage.LeftMargin - commonPage.RightMargin) - 5.0f * Units.Centimeters;
                textEndReport.Top = 0.5f * Units.Centimeters;
                textEndReport.Width = 5.0f * Units.Centimeters;
                textEndReport.Height = 0.4f * Units.Centimeters;
                textEndReport.HorzAlign = HorzAlign.Right;
                textEndReport.VertAlign = VertAlign.Center;

                textEndReport.Font = new Font("Tahoma", 8, FontStyle.Regular);
                textEndReport.Text = StrLocal.FixReportsBaseEndReport;

                pageFooterBand.Objects.Add(textEndReport);

                pageFooterBand.Height = pageFooterBand.CalcHeight();
            }

            if (infoRowsCount > 0)
            {
                DataBand dataInfo = new DataBand();
                dataInfo.Name = "dataInfo";

                dataInfo.CanGrow = true;
                dataInfo.CanShrink = true;

                dataInfo.BeforeLayout += new EventHandler(BandBeforeLayoutEvent);
                commonPage.Bands.Add(dataInfo);

                TableObject tableInfo = new TableObject();
                tableInfo.Name = "tableInfo";

                tableInfo.ColumnCount = infoTable.GetLength(1);
                tableInfo.RowCount = infoTable.GetLength(0);

                // fixed number of columns in the left part
                tableInfo.FixedColumns = 1;
                tableInfo.FixedRows = 0;

                tableInfo.Left = 0.0f * Units.Centimeters;
                tableInfo.Top = 0.25f * Units.Centimeters;

                // elements positioning and size
                for (int rowsIdx = 0; rowsIdx < tableInfo.Rows.Count; ++rowsIdx)
                {
                    TableRow row = tableInfo.Rows[rowsIdx];

                    // Lets each row grow with wrapped text, up to the MaxHeight set in
                    // TableInfoBeforePrintEvent.
                    row.AutoSize = true;
                    
                    int colIdx = 0;
                    // colIdx indexes both infoTable and INFO_COLUMN_FONTS, so the label cell is
                    // bold and the value cell regular.
                    foreach (FastReport.Base b in row.ChildObjects)
                    {
                        if (b is TableCell)
                        {
                            // columns info
                            (b as TableCell).AllowExpressions = false;
                            (b as TableCell).Padding = new Padding(2, 0, 2, 0);
                            (b as TableCell).Font = INFO_COLUMN_FONTS[colIdx];

                            TableCell cell = b as TableCell;

                            cell.Text = infoTable[rowsIdx, colIdx] ?? string.Empty;

                            ++colIdx;
                        }
                    }
                }

                // Runs again at print time, so column widths match the page settings in effect
                // when the report is prepared.
                tableInfo.BeforePrint += new EventHandler(TableInfoBeforePrintEvent);
                
                dataInfo.Objects.Add(tableInfo);
                // Applied once now as well, so the CalcHeight below measures the rows at their
                // final column widths.
                TableInfoBeforePrintEvent(tableInfo, EventArgs.Empty);

                dataInfo.Height = dataInfo.CalcHeight();
            }

            return commonPage;
        }

        /// <summary>
        /// Shared by all instances: entry 0 is the font for the label column, entry 1 for the value
        /// column.
        /// </summary>
        private static readonly Font[] INFO_COLUMN_FONTS = new Font[] { new Font("Tahoma", 10, FontStyle.Bold),
                                                                        new Font("Tahoma", 10, FontStyle.Regular) };
    }
}

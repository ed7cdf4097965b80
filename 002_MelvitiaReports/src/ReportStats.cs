/*
 * Builds a FastReport page of channel statistics: Import stores a title, fills the inherited info
 * table and keeps the analog and binary channel lists, and BuildReport later extends the base page
 * with two data bands, each holding a heading and a table. The analog table has one header row
 * plus one row per channel, with text from GetAnalogText. The binary table has one header row plus
 * three rows per channel, with text from GetBinaryText keyed by channel, column and sub-row. Both
 * tables are filled while BuildReport walks their child objects, and are then printed row by row
 * through the shared ManualBuild handler, so Import must run before BuildReport.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using FastReport;
using FastReport.Table;
using FastReport.Utils;
using Melvitia.Record.RecordDataTypes;

namespace Melvitia.Reports
{
   public class ReportStats : ReportBase
   {
      /// <summary>
      /// Analog channel statistics set by Import; each entry gets one table row, and null is
      /// counted as zero channels when the report is built.
      /// </summary>
      private List<AnalogStatisticsChannel> analogChannels;
      /// <summary>
      /// Binary channel statistics set by Import; each entry takes three table rows, and null is
      /// counted as zero channels when the report is built.
      /// </summary>
      private List<BinaryStatisticsChannel> binaryChannels;

      public ReportStats()
         : base(true, true, 5, 3.91f * Units.Centimeters)
      {
      }

      /// <summary>
      /// Stores the header title and both channel lists, and lets paramsInfo fill the inherited
      /// info table. It must run before BuildReport, which reads the lists to size and fill both
      /// tables. The lists are kept by reference, so later changes to them show up in a report
      /// built afterwards.
      /// </summary>
      public void Import(string headerTitle, Code.Final.Common.Settings.ParamsInfoRecord paramsInfo, List<AnalogStatisticsChannel> analogChannels, List<BinaryStatisticsChannel> binaryChannels)
      {
         this.headerTitle = headerTitle;
         paramsInfo.FillInfoTable(infoTable);
         this.analogChannels = analogChannels;
         this.binaryChannels = binaryChannels;
      }

      /// <summary>
      /// Shared ManualBuild handler for both tables: for each row index it prints that row and then
      /// all columns, so the output repeats the rows, cells and spans that BuildReport prepared,
      /// one row at a time.
      /// </summary>
      private void TableManualBuildEvent(object sender, EventArgs e)
      {
         TableObject table = sender as TableObject;

         for (int iRow = 0; iRow < table.RowCount; iRow++)
         {
            table.PrintRow(iRow);
            table.PrintColumns();
         }
      }

      #region ANALOG TABLE

      /// <summary>
      /// Header texts of the analog table. Its length sets the column count, and each index matches
      /// a column number GetAnalogText handles: 0 is the name, 1 the count, and 2 to 6 the
      /// statistics.
      /// </summary>
      private static readonly string[] ANALOG_TITLES = new[] { Resources.StrLocal.FixReportsStatsAnalogTitleCol01, 
                                                                Resources.StrLocal.FixReportsStatsAnalogTitleCol02, 
                                                                Resources.StrLocal.FixReportsStatsAnalogTitleCol03, 
                                                                Resources.StrLocal.FixReportsStatsAnalogTitleCol04, 
                                                                Resources.StrLocal.FixReportsStatsAnalogTitleCol05, 
                                                                Resources.StrLocal.FixReportsStatsAnalogTitleCol06,
                                                                Resources.StrLocal.FixReportsStatsAnalogTitleCol07 };

      /// <summary>
      /// Analog column widths in centimeters, indexed like ANALOG_TITLES; together they add up to
      /// 5.5 + 6 × 3.7 = 27.7 cm.
      /// </summary>
      private static readonly float[] ANALOG_COLUMN_WIDTHS = new float[] { 5.50f,
                                                                           3.70f,
                                                                           3.70f,
                                                                           3.70f,
                                                                           3.70f,
                                                                           3.70f,
                                                                           3.70f };

      /// <summary>
      /// Returns the text of one analog data cell. Name and count are shown even for faulty
      /// channels, but a channel with only errors shows the error text in columns 2 to 6. Otherwise
      /// the value is formatted with N3, so 21.5 becomes "21.500", and columns 4 to 6 get a "! "
      /// prefix on any error or time error, giving "! 21.500".
      /// </summary>
      private string GetAnalogText(int channel, int column)
      {
         if (column == 0)
            return analogChannels[channel].Name;
         if (column == 1)
            return analogChannels[channel].Count.ToString();

         if (analogChannels[channel].IsOnlyError)
            return Resources.StrLocal.FixReportsStatsAnalogValuesError;

         double value;
         if (column == 2)
            value = analogChannels[channel].MinValue;
         else if (column == 3)
            value = analogChannels[channel].MaxValue;
         else if (column == 4)
            value = analogChannels[channel].AvgValue;
         else if (column == 5)
            value = analogChannels[channel].MKTValue;
         else if (column == 6)
            value = analogChannels[channel].StdValue;
         else
            value = 0.0;
         return (analogChannels[channel].IsAnyError || analogChannels[channel].IsTimeError) && (column >= 4 && column <= 6) ? "! " + value.ToString("N3") : value.ToString("N3");
      }

      #endregion

      #region BINARY TABLE

      /// <summary>
      /// Header texts of the binary table, indexed by the column numbers that GetBinaryText takes.
      /// </summary>
      private static readonly string[] BINARY_TITLES = new[] { Resources.StrLocal.FixReportsStatsBinaryTitleCol01,
                                                                Resources.StrLocal.FixReportsStatsBinaryTitleCol02, 
                                                                Resources.StrLocal.FixReportsStatsBinaryTitleCol03, 
                                                                Resources.StrLocal.FixReportsStatsBinaryTitleCol04 };

      /// <summary>
      /// Binary column widths in centimeters, 5.5 + 5.5 + 4 + 4 = 19 cm in total, indexed like
      /// BINARY_TITLES.
      /// </summary>
      private static readonly float[] BINARY_COLUMN_WIDTHS = new float[] { 5.50f,
                                                                            5.50f,
                                                                            4.00f,
                                                                            4.00f };

      /// <summary>
      /// Returns the text of one binary cell, where row is sub-row 0, 1 or 2 of the channel's
      /// block: on state, off state and interrupts, with description, duration and change count in
      /// columns 1 to 3. The name appears only in column 0 of sub-row 0, because that cell spans
      /// the whole block. Any other combination gets an empty string.
      /// </summary>
      private string GetBinaryText(int channel, int column, int row)
      {
         if (column == 0 && row == 0)
            return binaryChannels[channel].Name;
         if (column == 1)
         {
            if (row == 0)
               return binaryChannels[channel].OnDescription;
            if (row == 1)
               return binaryChannels[channel].OffDescription;
            if (row == 2)
               return Resources.StrLocal.FixReportsStatsBinaryInterrupt;
         }
         if (column == 2)
         {
            if (row == 0)
               return binaryChannels[channel].OnDuring.ToString();
            if (row == 1)
               return binaryChannels[channel].OffDuring.ToString();
            if (row == 2)
               return binaryChannels[channel].InteruptDuring.ToString();
         }
         if (column == 3)
         {
            if (row == 0)
               return binaryChannels[channel].CountChangesToOn.ToString();
            if (row == 1)
               return binaryChannels[channel].CountChangesToOff.ToString();
            if (row == 2)
               return binaryChannels[channel].CountOfInterupt.ToString();
         }
         return String.Empty;
      }

      #endregion

      /// <summary>
      /// Adds the analog and binary sections to the page made by the base class. Each section is a
      /// growable data band with a bold heading, and its height is calculated first so the table
      /// can be placed 0.25 cm below the heading. It is calculated again after the table is added,
      /// so the band encloses both.
      /// </summary>
      protected override ReportPage BuildReport(Report report, bool exportToExcel)
      {
         var page = base.BuildReport(report, exportToExcel);

         // A null list counts as zero channels, so a report built without channel data still gets
         // both bands, with empty headings.
         int analogLength = analogChannels == null ? 0 : analogChannels.Count;
         int binaryLength = binaryChannels == null ? 0 : binaryChannels.Count;

         #region ANALOG

         var bandDataAnalog = new DataBand();
         bandDataAnalog.Name = "dataAnalog";
         bandDataAnalog.CanGrow = true;
         bandDataAnalog.CanShrink = true;
         bandDataAnalog.BeforeLayout += BandBeforeLayoutEvent;
         page.Bands.Add(bandDataAnalog);

         var textAnalog = new TextObject();
         textAnalog.Name = "textAnalog";
         textAnalog.AllowExpressions = false;
         textAnalog.CanGrow = true;
         textAnalog.CanShrink = true;
         textAnalog.Anchor = (AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right;
         textAnalog.Left = 0f * Units.Centimeters;
         textAnalog.Top = 0.5f * Units.Centimeters;
         textAnalog.Width = bandDataAnalog.Width;
         textAnalog.Height = 0.54f * Units.Centimeters;
         textAnalog.VertAlign = VertAlign.Center;
         textAnalog.Font = new System.Drawing.Font("Tahoma", 11, System.Drawing.FontStyle.Bold);
         textAnalog.Text = analogLength > 0 ? Resources.StrLocal.FixReportsStatsAnalogChannels : String.Empty;
         bandDataAnalog.Objects.Add(textAnalog);

         bandDataAnalog.Height = bandDataAnalog.CalcHeight();

         var tableAnalog = new TableObject();
         tableAnalog.Name = "tableAnalog";
         // One header row plus one row per channel, so 4 channels give 5 rows of 7 columns. With
         // no channels, the counts are left as the new table has them.
         if (analogLength > 0)
         {
            tableAnalog.ColumnCount = ANALOG_TITLES.Length;
            tableAnalog.RowCount = analogLength + 1;
            tableAnalog.FixedColumns = 1;
            tableAnalog.FixedRows = 1;
         }
         tableAnalog.Left = 0f * Units.Centimeters;
         tableAnalog.Top = bandDataAnalog.Height + 0.25f * Units.Centimeters;
         // Excel export gets thinner borders and no repeated headers. Print output uses width 2
         // and repeats the fixed header row when the table continues.
         tableAnalog.Border.Width = exportToExcel ? 1 : 2;
         tableAnalog.Border.Lines = BorderLines.All;
         // Wrapped layout lets a table wider than the page continue in a further block, placed
         // 0.25 cm from the previous one.
         tableAnalog.Layout = TableLayout.Wrapped;
         tableAnalog.WrappedGap = 0.25f * Units.Centimeters;
         tableAnalog.RepeatHeaders = !exportToExcel;

         // iRow starts at -1, so the first table row is styled as the header; the following rows
         // map to channel indexes 0, 1, ... for GetAnalogText.
         int iRow = -1;
         int iCol = 0;
         foreach (FastReport.Base tableChild in tableAnalog.ChildObjects)
         {
            // Column objects take their widths from ANALOG_COLUMN_WIDTHS in sequence. Row objects
            // set iCol back to 0, so within a row it counts cells and selects the title or
            // statistic.
            if (tableChild is TableColumn)
            {
               (tableChild as TableColumn).Width = ANALOG_COLUMN_WIDTHS[iCol++] * FastReport.Utils.Units.Centimeters;
            }
            else if (tableChild is TableRow)
            {
               (tableChild as TableRow).AutoSize = true;
               iCol = 0;
               foreach (FastReport.Base rowChild in (tableChild as TableRow).ChildObjects)
               {
                  if (rowChild is TableCell)
                  {
                     var cell = rowChild as TableCell;
                     if (iRow < 0)
                     {
                        cell.AllowExpressions = false;
                        cell.Padding = new Padding(left:2, top:1, right:2, bottom:1);
                        cell.Border.Width = exportToExcel ? 1 : 2;
                        cell.Border.Lines = BorderLines.All;
                        cell.Font = new System.Drawing.Font("Tahoma", 10, System.Drawing.FontStyle.Bold);
                        cell.HorzAlign = HorzAlign.Center;
                        cell.VertAlign = VertAlign.Center;
                        if (iCol >= 0 && iCol < ANALOG_TITLES.Length)
                           cell.Text = ANALOG_TITLES[iCol];
                     }
                     else
                     {
                        // The name column keeps the heavier side borders (width 2 when printing)
                        // with thin top and bottom lines, while every other data cell gets thin
                        // borders on all sides.
                        if (iCol == 0)
                        {
                           cell.Border.LeftLine.Width = exportToExcel ? 1 : 2;
                           cell.Border.TopLine.Width = 1;
                           cell.Border.RightLine.Width = exportToExcel ? 1 : 2;
                           cell.Border.BottomLine.Width = 1;
                        }
                        else
                        {
                           cell.Border.Width = 1;
                        }
                        cell.AllowExpressions = false;
                        cell.Padding = new Padding(left: 2, top: 1, right: 2, bottom: 1);
                        cell.Border.Lines = FastReport.BorderLines.All;
                        cell.Font = new System.Drawing.Font("Tahoma", 10, System.Drawing.FontStyle.Regular);
                        cell.HorzAlign = HorzAlign.Center;
                        cell.VertAlign = VertAlign.Center;
                        cell.Text = GetAnalogText(iRow, iCol);
                     }
                     iCol++;
                  }
               }
               iRow++;
            }
         }
         // Cells are already filled here, so the ManualBuild handler only has to print rows. The
         // extra BeforePrint handler is attached only for Excel export.
         tableAnalog.ManualBuild += TableManualBuildEvent;
         if (exportToExcel)
         {
            tableAnalog.BeforePrint += TableBeforePrintEventForExcel;
         }
         bandDataAnalog.Objects.Add(tableAnalog);

         // Recalculated after the table is added, so the band height covers both the heading and
         // the table.
         bandDataAnalog.Height = bandDataAnalog.CalcHeight();

         #endregion

         #region BINARY

         var bandDataBinary = new DataBand();
         bandDataBinary.Name = "dataBinary";
         bandDataBinary.CanGrow = true;
         bandDataBinary.CanShrink = true;
         bandDataBinary.BeforeLayout += BandBeforeLayoutEvent;
         page.Bands.Add(bandDataBinary);

         var textBinary = new TextObject();
         textBinary.Name = "textBinary";
         textBinary.AllowExpressions = false;
         textBinary.CanGrow = true;
         textBinary.CanShrink = true;
         textBinary.Anchor = (AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right;
         textBinary.Left = 0f * Units.Centimeters;
         textBinary.Top = 0.5f * Units.Centimeters;
         textBinary.Width = bandDataBinary.Width;
         textBinary.Height = 0.54f * Units.Centimeters;
         textBinary.VertAlign = VertAlign.Center;
         textBinary.Font = new System.Drawing.Font("Tahoma", 11, System.Drawing.FontStyle.Bold);
         textBinary.Text = binaryLength > 0 ? Resources.StrLocal.FixReportsStatsBinaryChannels : String.Empty;
         bandDataBinary.Objects.Add(textBinary);

         bandDataBinary.Height = bandDataBinary.CalcHeight();

         var tableBinary = new TableObject();
         tableBinary.Name = "tableBinary";
         if (binaryLength > 0)
         {
            tableBinary.ColumnCount = BINARY_TITLES.Length;
            // Each channel takes three rows (on, off, interrupt) below the single header row, so 2
            // channels give 3 × 2 + 1 = 7 rows.
            tableBinary.RowCount = 3 * binaryLength + 1;
            tableBinary.FixedColumns = 1;
            tableBinary.FixedRows = 1;
         }
         tableBinary.Left = 0f * Units.Centimeters;
         tableBinary.Top = bandDataBinary.Height + 0.25f * Units.Centimeters;
         tableBinary.Border.Width = exportToExcel ? 1 : 2;
         tableBinary.Border.Lines = BorderLines.All;
         tableBinary.Layout = TableLayout.Wrapped;
         tableBinary.WrappedGap = 0.25f * Units.Centimeters;
         tableBinary.RepeatHeaders = !exportToExcel;
         {
            // iChannel starts at -1 for the header row, and iSubRow tracks the position 0 to 2
            // inside the current channel's block. For example, with 2 channels, table rows 1 to 3
            // are channel 0, sub-rows 0 to 2, and rows 4 to 6 are channel 1.
            int iChannel = -1;
            int iColumn = 0;
            int iSubRow = 0;
            foreach (FastReport.Base tableChild in tableBinary.ChildObjects)
            {
               if (tableChild is TableColumn)
               {
                  (tableChild as TableColumn).Width = BINARY_COLUMN_WIDTHS[iColumn++] * FastReport.Utils.Units.Centimeters;
               }
               else if (tableChild is TableRow)
               {
                  (tableChild as TableRow).AutoSize = true;
                  iColumn = 0;
                  foreach (FastReport.Base rowChild in (tableChild as TableRow).ChildObjects)
                  {
                     if (rowChild is TableCell)
                     {
                        var cell = rowChild as TableCell;
                        if (iChannel < 0)
                        {
                           cell.AllowExpressions = false;
                           cell.Padding = new Padding(left: 2, top: 1, right: 2, bottom: 1);
                           cell.Border.Width = exportToExcel ? 1 : 2;
                           cell.Border.Lines = BorderLines.All;
                           cell.Font = new System.Drawing.Font("Tahoma", 10, System.Drawing.FontStyle.Bold);
                           cell.HorzAlign = HorzAlign.Center;
                           cell.VertAlign = VertAlign.Center;
                           if (iColumn >= 0 && iColumn < BINARY_TITLES.Length)
                              cell.Text = BINARY_TITLES[iColumn];
                        }
                        else
                        {
                           if (iColumn == 0)
                           {
                              cell.Border.LeftLine.Width = exportToExcel ? 1 : 2;
                              cell.Border.TopLine.Width = 1;
                              cell.Border.RightLine.Width = exportToExcel ? 1 : 2;
                              cell.Border.BottomLine.Width = 1;
                              // The first name cell of each block spans its three rows, which is
                              // why GetBinaryText returns the name only for sub-row 0.
                              if (iSubRow == 0)
                                 cell.RowSpan = 3;
                           }
                           else
                           {
                              cell.Border.Width = 1;
                           }
                           cell.AllowExpressions = false;
                           cell.Padding = new Padding(left: 2, top: 1, right: 2, bottom: 1);
                           cell.Border.Lines = FastReport.BorderLines.All;
                           cell.Font = new System.Drawing.Font("Tahoma", 10, System.Drawing.FontStyle.Regular);
                           cell.HorzAlign = HorzAlign.Center;
                           cell.VertAlign = VertAlign.Center;
                           cell.Text = GetBinaryText(iChannel, iColumn, iSubRow);
                        }
                        iColumn++;
                     }
                  }
                  // After the header row, the channel counter starts at 0. After each data row the
                  // sub-row advances, and reaching 3 moves on to the next channel with sub-row 0
                  // again.
                  if (iChannel < 0)
                  {
                     iChannel = 0;
                  }
                  else
                  {
                     if (++iSubRow == 3)
                     {
                        iChannel++;
                        iSubRow = 0;
                     }
                  }
               }
            }
            // The wiring and height recalculation match the analog section: rows are printed by
            // the shared handler, and the band grows to enclose the heading and the table.
            tableBinary.ManualBuild += TableManualBuildEvent;
            if (exportToExcel)
            {
               tableBinary.BeforePrint += TableBeforePrintEventForExcel;
            }
            bandDataBinary.Objects.Add(tableBinary);
            bandDataBinary.Height = bandDataBinary.CalcHeight();
         }
         #endregion

         return page;
      }
   }
}

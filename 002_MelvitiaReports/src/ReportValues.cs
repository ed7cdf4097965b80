/*
 * Turns a logger data model into two printable FastReport tables: one of measured values with
 * alarm flags, and one of device states and events. Import clears and refills the DataTables
 * valuesTable and statesTable from the model's header columns and data rows. For each header
 * column it records the position of that column's first table column, so sample values can be
 * written at fixed offsets from it. BuildReport registers both tables, lays out a TableObject for
 * each with header rows and one data template row, and hooks ManualBuild handlers that print the
 * template once per data row. Unless Import has run first, both tables are empty and BuildReport
 * adds neither table. The values table also uses the isInterruptOnCurrentValuesRow field to pass
 * each row's interrupt flag from the build handler to the per-cell AfterData handler.
 */
namespace Melvitia.Reports
{
    using FastReport;
    using FastReport.Data;
    using FastReport.Format;
    using FastReport.Table;
    using FastReport.Utils;
    using Helpers.Tables;
    using Record.RecordDataTypes.DataGridModels;
    using Record.RecordDataTypes.DataGridModels.Columns;
    using Record.RecordDataTypes.DataGridModels.Samples;
    using Settings;
    using System;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;
    using Types;

    /// <summary>
    /// ReportValues. Report with values.
    /// </summary>
    public class ReportValues : ReportBase
    {
        /// <summary>
        /// Name of column 0 of valuesTable, a bool per row that is true when the row's date cell
        /// reports an interrupt. TableValuesManualBuildEvent reads the flag back by this name, so
        /// both places must keep using this constant.
        /// </summary>
        private const string rowNameInterrupt = "Interrupt";

        /// <summary>
        /// Flag if is Interrupt on current values row.
        /// </summary>
        private volatile bool isInterruptOnCurrentValuesRow;

        /// <summary>
        /// BuildReport reads Enabled, EnabledHeaderTitles, Presentation and the active and inactive
        /// titles from here to choose the header layout, fonts and alarm cell format, and also
        /// passes the object to MainColumnsValues.
        /// </summary>
        public ConfigAlarms ConfigAlarms { get; private set; }

        /// <summary>
        /// Supplies the DateFormat pattern applied to every date and time cell in both tables.
        /// </summary>
        public ConfigDateTimes ConfigDateTimes { get; private set; }

        /// <summary>
        /// Supplies the decimal and group separators for every number format BuildReport creates,
        /// including the 0/1 formats used for alarm and state cells in numeric mode.
        /// </summary>
        public ConfigNumbers ConfigNumbers { get; private set; }

        /// <summary>
        /// Presentation decides at import time whether binary channels go into valuesTable as text
        /// titles or as 0/1 bytes, so changing it after Import does not change the column types
        /// already built.
        /// </summary>
        public ConfigStates ConfigStates { get; private set; }

        /// <summary>
        /// Filled by ImportValues: column 0 is the interrupt flag, then the date column, then one
        /// group of columns per analog or binary channel. BuildReport registers it with the report
        /// under its table name.
        /// </summary>
        protected DataTable valuesTable;

        /// <summary>
        /// Filled by ImportStates with a date column followed by state and action columns for
        /// interrupt and special channels. It only holds rows that carry such a sample together
        /// with a date.
        /// </summary>
        protected DataTable statesTable;

        // Initialize.
        public ReportValues()
            : base(true, true, 5, 3.91f * Units.Centimeters)
        {
            // BuildReport registers the tables under these names, and both ManualBuild handlers
            // pass the same names to GetDataSource, so the three places must agree.
            valuesTable = new DataTable("ValuesTable");
            statesTable = new DataTable("StatesTable");
            // The Config objects are created once here; the properties let outside code read each
            // reference but not replace it.
            ConfigAlarms = new ConfigAlarms();
            ConfigDateTimes = new ConfigDateTimes();
            ConfigNumbers = new ConfigNumbers();
            ConfigStates = new ConfigStates();
        }

        /// <summary>
        /// Import.
        /// </summary>
        /// <param name="headerTitle">Main header title.</param>
        /// <param name="paramsInfo">Params info.</param>
        /// <param name="virtualizationChannels">Virtualization channels.</param>
        public void Import(string headerTitle, Code.Final.Common.Settings.ParamsInfoRecord paramsInfo, CommonModel virtualizationChannels)
        {
            // headerTitle and infoTable are inherited members; the title is only stored here, and
            // the info table is handed to paramsInfo to fill.
            this.headerTitle = headerTitle;
            paramsInfo.FillInfoTable(infoTable);
            // The two imports are independent: each clears its own table and builds its own column
            // map from the same model. A null model therefore leaves both tables without columns,
            // and BuildReport lays out neither table.
            ImportValues(virtualizationChannels);
            ImportStates(virtualizationChannels);
        }

        // Before print.
        private void TableValuesManualBuildEvent(object sender, EventArgs e)
        {
            // ManualBuild handler set up in BuildReport for tableValues. It replaces the automatic
            // data walk, so the two header rows print once and the data template row prints once
            // per valuesTable row.
            if (sender is TableObject)
            {
                TableObject table = sender as TableObject;
                // Looks up the source registered in BuildReport under the values table name; Init
                // prepares it before HasMoreRows and Next walk it.
                DataSourceBase ds = table.Report.GetDataSource(valuesTable.TableName);
                ds.Init();

                // Print row 0.
                table.PrintRow(0);
                // PrintColumns outputs all columns of the row queued by PrintRow; header rows 0
                // and 1 are printed exactly once, before any data.
                table.PrintColumns();

                // Print row 1.
                table.PrintRow(1);
                table.PrintColumns();

                // Print other rows (2 and others).
                while (ds.HasMoreRows)
                {
                    // The flag must be set before the template row is printed, because
                    // TableValuesCellAfterData reads it while each cell of that row is filled.
                    // CurrentRowNo is used as an index into valuesTable, so the source's row order
                    // has to match the table's own order. The cast expects the bool that
                    // ImportValues stores in every row.
                    isInterruptOnCurrentValuesRow = (bool)this.valuesTable.Rows[ds.CurrentRowNo][rowNameInterrupt];
                    // Row 2 is the data template row built in BuildReport; it is printed once per
                    // source row, and then the source is advanced.
                    table.PrintRow(2);
                    table.PrintColumns();
                    ds.Next();
                }
            }
        }

        // Table values cell, after data.
        private void TableValuesCellAfterData(object sender, EventArgs e)
        {
            if (sender is TableCell)
            {
                TableCell cell = sender as TableCell;

                // Relies on the cell names BuildReport gives data cells through
                // ColumnNamer.GetSubColumnName; GetSubColumnType reads the type back from the
                // name, which is how alarm cells are recognised. Header cells never get this
                // handler.
                SubColumnType subColumnType = ColumnNamer.GetSubColumnType(cell.Name);
                if (subColumnType == SubColumnType.Alarm1 || subColumnType == SubColumnType.Alarm2)
                {
                    // Only byte values are coloured; an alarm cell left as DBNull because its
                    // sample had no alarms keeps its text colour. For example, a value of 0 prints
                    // black and 1 prints red.
                    if (cell.Value is byte)
                    {
                        cell.TextColor = (byte)cell.Value == 0 ? Color.Black : Color.Red;
                    }
                }

                // Every data cell of the row, alarm or not, takes its background from the flag set
                // by TableValuesManualBuildEvent just before this row was printed: light gray for
                // a row with an interrupt, white otherwise.
                cell.FillColor = this.isInterruptOnCurrentValuesRow ? Color.LightGray : Color.White;
            }
        }

        // Before print.
        private void TableStatesManualBuildEvent(object sender, EventArgs e)
        {
            // ManualBuild handler for tableStates: prints the title row once, then template row 1
            // once per statesTable row. No per-cell handler is involved; state cells are marked by
            // the highlight condition set in BuildReport.
            if (sender is TableObject)
            {
                TableObject table = sender as TableObject;
                // Found by the name statesTable was registered under in BuildReport.
                DataSourceBase ds = table.Report.GetDataSource(statesTable.TableName);
                ds.Init();

                // Print row 0.
                table.PrintRow(0);
                table.PrintColumns();

                // Print other rows (1 and others).
                while (ds.HasMoreRows)
                {
                    table.PrintRow(1);
                    table.PrintColumns();
                    ds.Next();
                }
            }
        }

        // Build report.
        protected override ReportPage BuildReport(Report report, bool exportToExcel)
        {
            // Both tables are registered before anything else, so that GetDataSource below, and
            // the ManualBuild handlers when the report is prepared, can find them by table name.
            report.RegisterData(valuesTable, valuesTable.TableName);
            report.RegisterData(statesTable, statesTable.TableName);

            // The base class supplies the starting page. For Excel it gets a resource name, and
            // values and states each get a page of their own further down; otherwise both tables
            // are added as bands on this same page.
            ReportPage pageBase = base.BuildReport(report, exportToExcel);
            if (exportToExcel)
            {
                pageBase.Name = Resources.StrLocal.FixReportPageTypeInformation;
            }

            // Enabling data sources.
            report.GetDataSource(valuesTable.TableName).Enabled = true;
            // Both sources are enabled whether or not their table is laid out below.
            report.GetDataSource(statesTable.TableName).Enabled = true;

            // Values table.
            if (valuesTable.Columns.Count > 2 && valuesTable.Rows.Count > 0)
            {
                // Reached only when valuesTable has more than two columns (the interrupt flag, the
                // date and at least one channel group) and at least one row. A model without a
                // date column leaves valuesTable with the interrupt column only, so nothing is
                // laid out for it.
                ReportPage pageValues;
                if (exportToExcel)
                {
                    // For Excel the values get a page of their own, added after the base page;
                    // otherwise the band goes onto the base page.
                    pageValues = new ReportPage();
                    pageValues.Name = Resources.StrLocal.FixReportPageTypeMeasuredValues;
                    report.Pages.Add(pageValues);
                }
                else
                {
                    pageValues = pageBase;
                }

                // One DataBand hosts the table; CanGrow and CanShrink let the band's height follow
                // the table that the ManualBuild handler prints.
                DataBand dataBandValues = new DataBand();
                dataBandValues.Name = "dataTableValues";
                dataBandValues.CanGrow = true;
                dataBandValues.CanShrink = true;
                dataBandValues.BeforeLayout += BandBeforeLayoutEvent;
                pageValues.Bands.Add(dataBandValues);

                // MainColumnsValues derives the column structure from ConfigAlarms and
                // valuesTable. Its Related list sets the column count, and the row loop below
                // walks it in step with each row's cells, reading the active main column and sub
                // column for each cell.
                MainColumns mainColumns = new MainColumnsValues(this.ConfigAlarms, this.valuesTable);

                // Table.
                TableObject tableValues = new TableObject();
                tableValues.Name = "tableValues";
                tableValues.ColumnCount = mainColumns.Related.Count;
                // Three template rows: row 0 carries main column titles, row 1 sub column titles,
                // and row 2 is the data template that the ManualBuild handler repeats per record.
                tableValues.RowCount = 3;
                // The first column and both header rows are fixed; RepeatHeaders is turned off for
                // Excel export.
                tableValues.FixedColumns = 1;
                tableValues.FixedRows = 2;
                tableValues.Left = 0 * Units.Centimeters;
                tableValues.Top = 0.5f * Units.Centimeters;
                tableValues.AdjustSpannedCellsWidth = true;
                tableValues.Border.Width = exportToExcel ? 1 : 2;
                tableValues.Border.Lines = BorderLines.Left | BorderLines.Right | BorderLines.Top | BorderLines.Bottom;
                // Wrapped layout places the parts of a table too wide for the page one under
                // another, WrappedGap apart.
                tableValues.Layout = TableLayout.Wrapped;
                tableValues.WrappedGap = 0.25f * Units.Centimeters;
                tableValues.RepeatHeaders = !exportToExcel;

                for (int i = 0; i < tableValues.Columns.Count; i++)
                {
                    tableValues.Columns[i].AutoSize = true;
                }

                // Numbers the data cells: it starts at 1 and advances after the last sub column of
                // each main column, so every sub column of the n-th main column is named with n.
                // ImportValues numbers the date column 1 and channel groups from 2, which lines up
                // when the main columns follow the same order.
                int calcNumber = 1;
                // Titles and numbers are two mutually exclusive header layouts, both off when
                // alarms are disabled. With titles, alarms get their own sub title cells; with
                // numbers, a value and its two alarm columns share one header. Graphics and values
                // are the two cell presentations chosen by ConfigAlarms.Presentation.
                bool alarmPresentationAsTitles = ConfigAlarms.Enabled && ConfigAlarms.EnabledHeaderTitles;
                bool alarmPresentationAsNumbers = ConfigAlarms.Enabled && !ConfigAlarms.EnabledHeaderTitles;
                bool alarmPresentationAsGraphics = ConfigAlarms.Enabled && (ConfigAlarms.Presentation == PresentationAlarms.Graphics);
                bool alarmPresentationAsValues = ConfigAlarms.Enabled && (ConfigAlarms.Presentation == PresentationAlarms.Numbers);

                Font fontRow_0 = new Font("Tahoma", 10.0f, FontStyle.Bold);
                Font fontRow_1 = new Font("Tahoma", 10.0f, FontStyle.Regular);
                Font fontRow_2 = new Font("Tahoma", 10.0f, FontStyle.Regular);
                // Graphic alarm cells use a small 6 pt font for the square glyphs; otherwise alarm
                // cells use the same 10 pt font as the other data cells.
                Font fontRow2_Alarms = alarmPresentationAsGraphics ? new Font("Source Sans Pro", 6.0f, FontStyle.Regular) : new Font("Tahoma", 10.0f, FontStyle.Regular);

                FormatBase formatAlarms;
                // Alarm cells hold 0 or 1 bytes. In values mode they print as plain integers; in
                // every other case a three-section custom format maps them to text.
                if (alarmPresentationAsValues)
                {
                    formatAlarms = new NumberFormat();
                    (formatAlarms as NumberFormat).UseLocale = false;
                    (formatAlarms as NumberFormat).DecimalDigits = 0;
                    (formatAlarms as NumberFormat).DecimalSeparator = this.ConfigNumbers.DecimalSeparator;
                    (formatAlarms as NumberFormat).GroupSeparator = this.ConfigNumbers.GroupSeparator;
                    (formatAlarms as NumberFormat).NegativePattern = 1;
                }
                else
                {
                    // Custom format sections apply to positive, negative and zero values in that
                    // order, so any nonzero alarm prints the first text and 0 prints the second.
                    // For example, with graphics on, 1 prints a filled square and 0 an empty one.
                    formatAlarms = new CustomFormat();

                    string fTrue, fFalse;
                    if (alarmPresentationAsGraphics)
                    {
                        fTrue = "■";
                        fFalse = "❒";
                    }
                    else
                    {
                        // Outside graphics mode the configured active and inactive titles are
                        // inserted between quotes as literal text.
                        fTrue = this.ConfigAlarms.StateActiveTitle;
                        fFalse = this.ConfigAlarms.StateInactiveTitle;
                    }

                    (formatAlarms as CustomFormat).Format = string.Format("\"{0}\";\"{0}\";\"{1}\"", fTrue, fFalse);
                }

                // One DateFormat built from ConfigDateTimes serves all date cells of this table.
                DateFormat formatDateTime = new DateFormat();
                formatDateTime.Format = this.ConfigDateTimes.Format;

                // Zero-decimal format for BinaryValue cells, which hold 0 or 1 bytes. It is built
                // once and shared, unlike the numeric cells, which each get their own format
                // below.
                NumberFormat formatDecimal = new NumberFormat();
                formatDecimal.UseLocale = false;
                formatDecimal.DecimalDigits = 0;
                formatDecimal.DecimalSeparator = this.ConfigNumbers.DecimalSeparator;
                formatDecimal.GroupSeparator = this.ConfigNumbers.GroupSeparator;
                formatDecimal.NegativePattern = 1;

                // Lays out the three template rows cell by cell. Every row walks the same sequence
                // of main and sub columns, so a given column index refers to the same sub column
                // in both header rows and in the data row.
                for (int row = 0; row < tableValues.Rows.Count; row++)
                {
                    TableRow tableRow = tableValues.Rows[row];
                    tableRow.AutoSize = true;

                    // Resets the column cursor at the start of each row; without this, the second
                    // row would start where the first row ended.
                    mainColumns.Related.ActivateFirst();

                    foreach (Base comp in tableRow.ChildObjects)
                    {
                        if (comp is TableCell)
                        {
                            TableCell cell = comp as TableCell;

                            // The active main column and its active sub column describe the table
                            // column this cell belongs to; ActivateNext at the end of the loop
                            // moves the cursor to the next table column.
                            MainColumn mainColumn = mainColumns.Active;
                            SubColumns subColumns = mainColumn.SubColumns;
                            SubColumn subColumn = subColumns.Active;

                            bool subColumnIsTypeDateTime =
                                (subColumn.Type == SubColumnType.DateTime);

                            // Groups the sub column types that act as the leading value of a
                            // channel group (measured, average and both binary forms); the border
                            // rules below treat them together with the alarm types.
                            bool subColumnIsTypeMeasured =
                                (subColumn.Type == SubColumnType.Measured) ||
                                (subColumn.Type == SubColumnType.Average) ||
                                (subColumn.Type == SubColumnType.BinaryTitle) ||
                                (subColumn.Type == SubColumnType.BinaryValue);

                            // Types whose cells get a number format with the sub column's own
                            // decimal count; minimum and maximum belong here but not to the
                            // measured group.
                            bool subColumnIsTypeNumeric =
                                (subColumn.Type == SubColumnType.Measured) ||
                                (subColumn.Type == SubColumnType.Average) ||
                                (subColumn.Type == SubColumnType.Minimum) ||
                                (subColumn.Type == SubColumnType.Maximum);

                            bool subColumnIsTypeAlarm1 = (subColumn.Type == SubColumnType.Alarm1);
                            bool subColumnIsTypeAlarm2 = (subColumn.Type == SubColumnType.Alarm2);
                            bool subColumnIsTypeAlarm = subColumnIsTypeAlarm1 || subColumnIsTypeAlarm2;

                            cell.VertAlign = VertAlign.Center;
                            // Outer edges of a main column group are drawn at width 2 (1 for
                            // Excel), while lines between its sub columns are width 1. Only top
                            // and bottom lines are switched on here; left and right lines are
                            // added below depending on the row and the alarm layout.
                            cell.Border.LeftLine.Width = subColumns.IsActiveFirst ? (exportToExcel ? 1 : 2) : 1;
                            cell.Border.RightLine.Width = subColumns.IsActiveLast ? (exportToExcel ? 1 : 2) : 1;
                            cell.Border.Lines = BorderLines.Top | BorderLines.Bottom;

                            if (row < tableValues.FixedRows)
                            {
                                // True when the row 0 header should cover only row 0 and leave row
                                // 1 for sub titles. This always holds for average columns, and for
                                // measured and binary columns when alarms are shown as titles; in
                                // every other case the row 0 cell spans both header rows.
                                bool mainColumnAlarmsInOne = (mainColumn.Type == MainColumnType.Average) ||
                                    (alarmPresentationAsTitles && ((mainColumn.Type == MainColumnType.Measured) || (mainColumn.Type == MainColumnType.BinaryTitle) || (mainColumn.Type == MainColumnType.BinaryValue)));

                                // Header text is literal, so expressions are disabled and
                                // bracketed text in a title is not evaluated.
                                cell.AllowExpressions = false;
                                cell.HorzAlign = HorzAlign.Center;
                                if (row == 0)
                                {
                                    if (!mainColumnAlarmsInOne)
                                    {
                                        // Spanning two rows lets a single title stand for a main
                                        // column whose row 1 cells carry no separate sub titles.
                                        cell.RowSpan = 2;
                                    }
                                    if (subColumns.IsActiveFirst)
                                    {
                                        // Only the first cell of a group spans the whole group and
                                        // holds the title; the other cells of the group are
                                        // covered by the span. For example, a main column with
                                        // five sub columns gets ColSpan 5 on its first cell.
                                        cell.ColSpan = subColumns.Count;
                                    }
                                    cell.Border.TopLine.Width = exportToExcel ? 1 : 2;
                                    // When row 1 holds sub titles under this header, the line
                                    // between the two rows is thin; otherwise the bottom of row 0
                                    // is an outer edge and is drawn thick.
                                    cell.Border.BottomLine.Width = mainColumnAlarmsInOne ? 1 : (exportToExcel ? 1 : 2);
                                    if (subColumns.IsActiveFirst)
                                    {
                                        cell.Border.Lines |= BorderLines.Left;
                                    }
                                    if (subColumns.IsActiveLast)
                                    {
                                        cell.Border.Lines |= BorderLines.Right;
                                    }
                                    cell.Font = fontRow_0;
                                    if (subColumns.IsActiveFirst)
                                    {
                                        cell.Text = mainColumn.Title;
                                    }
                                }
                                else
                                {
                                    // In numbers mode the value title spans three columns,
                                    // covering the value and its two alarm columns, so the alarms
                                    // have no title of their own. Example: Measured, Alarm1 and
                                    // Alarm2 in row 1 become one header cell three columns wide.
                                    if (subColumnIsTypeMeasured && alarmPresentationAsNumbers)
                                    {
                                        cell.ColSpan = 3;
                                    }
                                    cell.Border.TopLine.Width = mainColumnAlarmsInOne ? 1 : (exportToExcel ? 1 : 2);
                                    cell.Border.BottomLine.Width = exportToExcel ? 1 : 2;
                                    // Left line: on every non-alarm cell, and on alarm cells only
                                    // in titles mode. Combined with the right-line rule, a value
                                    // and its two alarm cells form one block with no inner
                                    // vertical lines in numbers mode. In titles mode they are
                                    // separated by the dotted lines set below.
                                    if (!subColumnIsTypeAlarm || alarmPresentationAsTitles)
                                    {
                                        cell.Border.Lines |= BorderLines.Left;
                                    }
                                    // Right line: cells that are neither Alarm1 nor a value type
                                    // always get one, Alarm1 only in titles mode, and a value type
                                    // only outside numbers mode. So Alarm2 always closes its block
                                    // on the right.
                                    if ((!subColumnIsTypeAlarm1 && !subColumnIsTypeMeasured) || ((subColumnIsTypeAlarm1 && alarmPresentationAsTitles) || (subColumnIsTypeMeasured && !alarmPresentationAsNumbers)))
                                    {
                                        cell.Border.Lines |= BorderLines.Right;
                                    }
                                    // Dotted style marks the inner separators of a
                                    // value-and-alarms block in titles mode: the left edge of each
                                    // alarm cell and the right edge of the value and Alarm1 cells.
                                    if (subColumnIsTypeAlarm && alarmPresentationAsTitles)
                                    {
                                        cell.Border.LeftLine.Style = LineStyle.Dot;
                                    }
                                    if (alarmPresentationAsTitles && (subColumnIsTypeAlarm1 || subColumnIsTypeMeasured))
                                    {
                                        cell.Border.RightLine.Style = LineStyle.Dot;
                                    }
                                    cell.Font = fontRow_1;
                                    cell.Text = subColumn.Title;
                                }
                            }
                            else
                            {
                                // Data cells are named from the sub column type and the main
                                // column number; TableValuesCellAfterData recovers the type from
                                // this name to find alarm cells.
                                cell.Name = ColumnNamer.GetSubColumnName(subColumn.Type, calcNumber);

                                // The number advances only after the group's last sub column, so
                                // all cells of one main column share it.
                                if (subColumns.IsActiveLast)
                                {
                                    calcNumber++;
                                }

                                // In numbers mode with graphics, the two alarm glyphs sit in
                                // adjacent cells with no line between them. Removing the inner
                                // padding and aligning Alarm1 right and Alarm2 left draws the
                                // glyphs close together.
                                if (alarmPresentationAsNumbers && alarmPresentationAsGraphics)
                                {
                                    Padding pad = cell.Padding;
                                    // Padding is a struct, so it is taken as a copy, changed, and
                                    // written back to the cell.
                                    if (subColumnIsTypeAlarm1)
                                    {
                                        pad.Right = 0;
                                        cell.HorzAlign = HorzAlign.Right;
                                    }
                                    else if (subColumnIsTypeAlarm2)
                                    {
                                        pad.Left = 0;
                                        cell.HorzAlign = HorzAlign.Left;
                                    }
                                    else
                                    {
                                        cell.HorzAlign = HorzAlign.Center;
                                    }

                                    cell.Padding = pad;
                                }
                                else
                                {
                                    cell.HorzAlign = HorzAlign.Center;
                                }

                                // Same left, right and dotted line rules as the sub title row, so
                                // data cell borders line up with the headers above them.
                                if (!subColumnIsTypeAlarm || alarmPresentationAsTitles)
                                {
                                    cell.Border.Lines |= BorderLines.Left;
                                }
                                if ((!subColumnIsTypeAlarm1 && !subColumnIsTypeMeasured) || ((subColumnIsTypeAlarm1 && alarmPresentationAsTitles) || (subColumnIsTypeMeasured && !alarmPresentationAsNumbers)))
                                {
                                    cell.Border.Lines |= BorderLines.Right;
                                }
                                if (subColumnIsTypeAlarm && alarmPresentationAsTitles)
                                {
                                    cell.Border.LeftLine.Style = LineStyle.Dot;
                                }
                                if (alarmPresentationAsTitles && (subColumnIsTypeAlarm1 || subColumnIsTypeMeasured))
                                {
                                    cell.Border.RightLine.Style = LineStyle.Dot;
                                }

                                // Alarm cells use the font chosen for the alarm presentation; all
                                // other data cells use the regular 10 pt font.
                                if (subColumnIsTypeAlarm)
                                {
                                    cell.Font = fontRow2_Alarms;
                                }
                                else
                                {
                                    cell.Font = fontRow_2;
                                }

                                // Alarms use the alarm format and dates the date format. Measured,
                                // average, minimum and maximum get a number format with that sub
                                // column's decimals, and BinaryValue gets the zero-decimal format;
                                // BinaryTitle cells hold text and get none.
                                if (subColumnIsTypeAlarm)
                                {
                                    cell.Format = formatAlarms;
                                }
                                else if (subColumnIsTypeDateTime)
                                {
                                    cell.Format = formatDateTime;
                                }
                                else if (subColumnIsTypeNumeric)
                                {
                                    // A new format for each cell, because the decimal count
                                    // differs per sub column, while the separators come from
                                    // ConfigNumbers.
                                    NumberFormat formatDecimals = new NumberFormat();
                                    formatDecimals.UseLocale = false;
                                    formatDecimals.DecimalDigits = subColumn.Decimals;
                                    formatDecimals.DecimalSeparator = this.ConfigNumbers.DecimalSeparator;
                                    formatDecimals.GroupSeparator = this.ConfigNumbers.GroupSeparator;
                                    formatDecimals.NegativePattern = 1;

                                    cell.Format = formatDecimals;
                                }
                                else if (subColumn.Type == SubColumnType.BinaryValue)
                                {
                                    cell.Format = formatDecimal;
                                }

                                cell.Text = subColumn.Variable;

                                // Only data cells get this handler, so header cells keep their
                                // fixed colours.
                                cell.AfterData += TableValuesCellAfterData;
                            }

                            // Each TableCell advances the cursor exactly once, keeping cells and
                            // columns in step; non-cell children do not advance it.
                            mainColumns.Related.ActivateNext();
                        }
                    }
                }

                // The ManualBuild handler takes over printing and repeats row 2 once per
                // valuesTable row.
                tableValues.ManualBuild += TableValuesManualBuildEvent;

                if (exportToExcel)
                {
                    tableValues.BeforePrint += TableBeforePrintEventForExcel;
                }

                dataBandValues.Objects.Add(tableValues);

                // Band height is computed after the table has been added, so it accounts for the
                // template rows.
                dataBandValues.Height = dataBandValues.CalcHeight();
            }

            // States table.
            if (statesTable.Columns.Count > 1 && statesTable.Rows.Count > 0)
            {
                // Laid out only when statesTable has a date column plus at least one more column,
                // and at least one row; as with values, Excel export puts it on its own page.
                ReportPage pageStates;
                if (exportToExcel)
                {
                    pageStates = new ReportPage();
                    pageStates.Name = Resources.StrLocal.FixReportPageTypeDeviceStates;
                    report.Pages.Add(pageStates);
                }
                else
                {
                    pageStates = pageBase;
                }

                DataBand dataBandStates = new DataBand();
                dataBandStates.Name = "dataTableStates";
                dataBandStates.CanGrow = true;
                dataBandStates.CanShrink = true;
                dataBandStates.BeforeLayout += BandBeforeLayoutEvent;
                pageStates.Bands.Add(dataBandStates);

                // MainColumnsStates derives the column structure from statesTable alone; alarm
                // settings play no part here.
                MainColumns mainColumns = new MainColumnsStates(this.statesTable);

                // Table.
                TableObject tableStates = new TableObject();
                tableStates.Name = "tableStates";
                tableStates.ColumnCount = mainColumns.Related.Count;
                // Two template rows: a title row and one data row, with only the title row fixed.
                tableStates.RowCount = 2;
                tableStates.FixedColumns = 1;
                tableStates.FixedRows = 1;
                tableStates.Left = 0 * Units.Centimeters;
                tableStates.Top = 0.5f * Units.Centimeters;
                tableStates.Border.Width = exportToExcel ? 1 : 2;
                tableStates.Border.Lines = BorderLines.Left | BorderLines.Right | BorderLines.Top | BorderLines.Bottom;
                tableStates.Layout = TableLayout.Wrapped;
                tableStates.WrappedGap = 0.25f * Units.Centimeters;
                tableStates.RepeatHeaders = !exportToExcel;

                // Table columns are matched to statesTable columns by position, so statesTable
                // must have at least as many columns as MainColumnsStates produced. Columns with a
                // FixedWidth property get that many centimetres; the others size themselves.
                for (int i = 0; i < tableStates.Columns.Count; i++)
                {
                    TableColumn column = tableStates.Columns[i];
                    DataColumn dataColumn = this.statesTable.Columns[i];

                    float fWidth;
                    // ImportStates wrote FixedWidth with float.ToString under the current culture,
                    // and it is parsed back here under the same culture, so 1.75 becomes 1.75 cm.
                    // A value that fails to parse falls back to auto size.
                    if (dataColumn.ExtendedProperties.ContainsKey("FixedWidth") && float.TryParse(dataColumn.ExtendedProperties["FixedWidth"].ToString(), out fWidth))
                    {
                        column.Width = fWidth * Units.Centimeters;
                    }
                    else
                    {
                        column.AutoSize = true;
                    }
                }

                // Counts main columns from 0 here, not from 1 as in the values table, and advances
                // after each group's last sub column to name the data cells.
                int calcNumber = 0;

                Font fontRow_0 = new Font("Tahoma", 10.0f, FontStyle.Bold);
                Font fontRow_1 = new Font("Tahoma", 10.0f, FontStyle.Regular);
                Font fontState = new Font("Source Sans Pro", 6.0f, FontStyle.Regular);

                DateFormat formatDateTime = new DateFormat();
                formatDateTime.Format = this.ConfigDateTimes.Format;

                // State cells hold 0 or 1 bytes. Excel export shows them as plain integers; other
                // output prints a filled square for any nonzero value and an empty square for 0,
                // through the positive;negative;zero format sections.
                FormatBase formatState;
                if (exportToExcel)
                {
                    formatState = new NumberFormat();
                    (formatState as NumberFormat).UseLocale = false;
                    (formatState as NumberFormat).DecimalDigits = 0;
                    (formatState as NumberFormat).DecimalSeparator = this.ConfigNumbers.DecimalSeparator;
                    (formatState as NumberFormat).GroupSeparator = this.ConfigNumbers.GroupSeparator;
                    (formatState as NumberFormat).NegativePattern = 1;
                }
                else
                {
                    formatState = new CustomFormat();
                    (formatState as CustomFormat).Format = "\"■\";\"■\";\"❒\"";
                }

                // One condition object is added to every state cell; it applies when the cell
                // value is not zero, that is, when the state is active.
                HighlightCondition highlightCondition = new HighlightCondition();
                highlightCondition.Expression = "Value != 0";

                for (int row = 0; row < tableStates.Rows.Count; row++)
                {
                    TableRow tableRow = tableStates.Rows[row];
                    tableRow.AutoSize = true;

                    // Cursor reset per row, as in the values table.
                    mainColumns.Related.ActivateFirst();

                    foreach (Base comp in tableRow.ChildObjects)
                    {
                        if (comp is TableCell)
                        {
                            TableCell cell = comp as TableCell;

                            MainColumn mainColumn = mainColumns.Active;
                            SubColumns subColumns = mainColumn.SubColumns;
                            SubColumn subColumn = subColumns.Active;

                            cell.HorzAlign = HorzAlign.Center;
                            cell.VertAlign = VertAlign.Center;
                            cell.Border.Lines = BorderLines.Left | BorderLines.Right | BorderLines.Top | BorderLines.Bottom;

                            // Title row: every cell gets all four lines at the outer width, and
                            // only the first cell of each group shows the main title; no spans are
                            // set here.
                            if (row == 0)
                            {
                                float borderWidth = exportToExcel ? 1 : 2;
                                cell.AllowExpressions = false;
                                cell.Border.LeftLine.Width = borderWidth;
                                cell.Border.RightLine.Width = borderWidth;
                                cell.Border.TopLine.Width = borderWidth;
                                cell.Border.BottomLine.Width = borderWidth;
                                cell.Font = fontRow_0;

                                if (subColumns.IsActiveFirst)
                                {
                                    cell.Text = mainColumn.Title;
                                }
                            }
                            else
                            {
                                // Named like the values data cells, from the sub column type and
                                // the main column number.
                                cell.Name = ColumnNamer.GetSubColumnName(subColumn.Type, calcNumber);

                                if (subColumns.IsActiveLast)
                                {
                                    calcNumber++;
                                }

                                // Data cells of the first main column get thick side lines; all
                                // other data cells are drawn thin.
                                float borderWidth = mainColumns.IsActiveFirst ? (exportToExcel ? 1 : 2) : 1;
                                cell.Border.LeftLine.Width = borderWidth;
                                cell.Border.RightLine.Width = borderWidth;
                                cell.Border.TopLine.Width = 1;
                                cell.Border.BottomLine.Width = 1;

                                // The small glyph font is used for state cells only outside Excel,
                                // matching the glyph format chosen above; Excel output shows
                                // numbers in the regular font.
                                cell.Font = (subColumn.Type == SubColumnType.State) ? (exportToExcel ? fontRow_1 : fontState) : fontRow_1;

                                if (subColumn.Type == SubColumnType.DateTime)
                                {
                                    cell.Format = formatDateTime;
                                }
                                else if (subColumn.Type == SubColumnType.State)
                                {
                                    // All state cells share both the format and the highlight
                                    // condition object.
                                    cell.Format = formatState;
                                    cell.Highlight.Add(highlightCondition);
                                }

                                cell.Text = subColumn.Variable;
                            }

                            mainColumns.Related.ActivateNext();
                        }
                    }
                }

                // Printing is driven by TableStatesManualBuildEvent.
                tableStates.ManualBuild += TableStatesManualBuildEvent;

                if (exportToExcel)
                {
                    tableStates.BeforePrint += TableBeforePrintEventForExcel;
                }

                dataBandStates.Objects.Add(tableStates);

                dataBandStates.Height = dataBandStates.CalcHeight();
            }

            // Returns the base page; in Excel mode the extra value and state pages have already
            // been added to report.Pages.
            return pageBase;
        }

        // Import values.
        protected void ImportValues(CommonModel virtualizationChannels)
        {
            // Rows and columns are both cleared, so a repeated Import rebuilds the schema from the
            // new model instead of adding to the old one.
            valuesTable.Clear();
            valuesTable.Columns.Clear();

            if (virtualizationChannels != null)
            {
                // columnsDataIndexes maps each header column position to the valuesTable column
                // where that channel's group starts; -1 marks columns with no group, and their
                // data cells are skipped.
                int count = virtualizationChannels.Header.Device.Columns.Count;
                int[] columnsDataIndexes = new int[count];
                for (int i = 0; i < columnsDataIndexes.Length; i++)
                {
                    columnsDataIndexes[i] = -1;
                }

                // Add row 0 column.
                valuesTable.Columns.Add(new DataColumn(ReportValues.rowNameInterrupt, typeof(bool)));

                // Add date time column.
                int dateIndex = virtualizationChannels.Header.Device.Columns.FindIndex(x => x is DateTimeColumn);
                // Channel columns are added only if the header has a DateTimeColumn. Without one,
                // valuesTable keeps just the interrupt column, every data row becomes a row
                // holding only false, and BuildReport skips the values table.
                if (dateIndex >= 0)
                {
                    ColumnDataGrid dateTime = virtualizationChannels.Header.Device.Columns[dateIndex];

                    int index = valuesTable.Columns.Count;
                    DataColumn dataColumn = new DataColumn(ColumnNamer.GetMainColumnName(MainColumnType.DateTime, index), typeof(DateTime));
                    // The header text comes from the column's ToString and is stored as the Title
                    // extended property, next to Decimals for numeric columns.
                    dataColumn.ExtendedProperties.Add("Title", dateTime.ToString());

                    valuesTable.Columns.Add(dataColumn);
                    // The date column sits at index 1, right after the interrupt flag.
                    columnsDataIndexes[dateIndex] = index;

                    // Section numbers name each channel group. With the interrupt and date columns
                    // in place they start at 2 and grow by one per analog or binary channel,
                    // however many columns each group adds.
                    int sectionNumber = valuesTable.Columns.Count;

                    // Header columns that are neither analog nor binary channels add no columns
                    // here.
                    for (int i = 0; i < count; i++)
                    {
                        ColumnDataGrid channelInfo = virtualizationChannels.Header.Device.Columns[i];

                        // index is the position that the group's first column will take.
                        index = valuesTable.Columns.Count;

                        // Worked layout for a header of date, plain analog, averaged analog and
                        // binary: column 0 is the interrupt flag and column 1 the date. Columns 2
                        // to 4 are the measured value and its two alarms (section 2); columns 5 to
                        // 9 are the average, two alarms, minimum and maximum (section 3); columns
                        // 10 to 12 are the binary value and its alarms (section 4). The map
                        // becomes 1, 2, 5, 10.
                        if (channelInfo is AnalogChannel)
                        {
                            AnalogChannel analogChannel = channelInfo as AnalogChannel;
                            // An averaged channel takes five columns in a fixed order: value,
                            // Alarm1, Alarm2, minimum, maximum. The import loop below writes the
                            // alarms at offsets 1 and 2 and minimum and maximum at 3 and 4, so
                            // this order must not change.
                            if (analogChannel.IsAverageValue)
                            {
                                dataColumn = new DataColumn(ColumnNamer.GetMainColumnName(MainColumnType.Average, sectionNumber), typeof(FloatAndStateCommon));
                                dataColumn.ExtendedProperties.Add("Title", analogChannel.ToStringIgnoreIsAverage());
                                dataColumn.ExtendedProperties.Add("Decimals", analogChannel.QuantityDecs.ToString());

                                valuesTable.Columns.Add(dataColumn);

                                dataColumn = new DataColumn(ColumnNamer.GetSubColumnName(SubColumnType.Alarm1, sectionNumber), typeof(byte));
                                valuesTable.Columns.Add(dataColumn);

                                dataColumn = new DataColumn(ColumnNamer.GetSubColumnName(SubColumnType.Alarm2, sectionNumber), typeof(byte));
                                valuesTable.Columns.Add(dataColumn);

                                dataColumn = new DataColumn(ColumnNamer.GetSubColumnName(SubColumnType.Minimum, sectionNumber), typeof(FloatAndStateCommon));
                                dataColumn.ExtendedProperties.Add("Decimals", analogChannel.QuantityDecs.ToString());
                                valuesTable.Columns.Add(dataColumn);

                                dataColumn = new DataColumn(ColumnNamer.GetSubColumnName(SubColumnType.Maximum, sectionNumber), typeof(FloatAndStateCommon));
                                dataColumn.ExtendedProperties.Add("Decimals", analogChannel.QuantityDecs.ToString());
                                valuesTable.Columns.Add(dataColumn);
                            }
                            else
                            {
                                // A plain analog channel takes three columns: value, Alarm1,
                                // Alarm2.
                                dataColumn = new DataColumn(ColumnNamer.GetMainColumnName(MainColumnType.Measured, sectionNumber), typeof(FloatAndStateCommon));
                                dataColumn.ExtendedProperties.Add("Title", analogChannel.ToString());
                                dataColumn.ExtendedProperties.Add("Decimals", analogChannel.QuantityDecs.ToString());

                                valuesTable.Columns.Add(dataColumn);

                                dataColumn = new DataColumn(ColumnNamer.GetSubColumnName(SubColumnType.Alarm1, sectionNumber), typeof(byte));
                                valuesTable.Columns.Add(dataColumn);

                                dataColumn = new DataColumn(ColumnNamer.GetSubColumnName(SubColumnType.Alarm2, sectionNumber), typeof(byte));
                                valuesTable.Columns.Add(dataColumn);
                            }

                            columnsDataIndexes[i] = index;
                            sectionNumber++;
                        }
                        else if (channelInfo is BinaryChannel)
                        {
                            // A binary channel's value column is a string when states are
                            // presented as titles and a 0/1 byte otherwise; the import loop below
                            // writes the matching kind of value.
                            Type type;
                            MainColumnType mainColumnType;
                            if (this.ConfigStates.Presentation == PresentationStates.Titles)
                            {
                                type = typeof(string);
                                mainColumnType = MainColumnType.BinaryTitle;
                            }
                            else
                            {
                                type = typeof(byte);
                                mainColumnType = MainColumnType.BinaryValue;
                            }

                            BinaryChannel binaryChannel = channelInfo as BinaryChannel;
                            dataColumn = new DataColumn(ColumnNamer.GetMainColumnName(mainColumnType, sectionNumber), type);
                            dataColumn.ExtendedProperties.Add("Title", binaryChannel.ToString());
                            valuesTable.Columns.Add(dataColumn);

                            dataColumn = new DataColumn(ColumnNamer.GetSubColumnName(SubColumnType.Alarm1, sectionNumber), typeof(byte));
                            valuesTable.Columns.Add(dataColumn);

                            dataColumn = new DataColumn(ColumnNamer.GetSubColumnName(SubColumnType.Alarm2, sectionNumber), typeof(byte));
                            valuesTable.Columns.Add(dataColumn);

                            columnsDataIndexes[i] = index;
                            sectionNumber++;
                        }
                    }
                }

                // One valuesTable row per data row of the model, in model order. Cells are placed
                // through columnsDataIndexes, so a data row must not have more cells than the
                // header has columns.
                foreach (object[] rowValue in virtualizationChannels.Data)
                {
                    DataRow row = valuesTable.NewRow();
                    // Interrupt starts false and every other column DBNull, so channels without a
                    // sample, or alarms without data, stay empty rather than 0.
                    row[0] = false;
                    for (int i = 1; i < valuesTable.Columns.Count; i++)
                    {
                        row[i] = DBNull.Value;
                    }

                    for (int i = 0; i < rowValue.Length; i++)
                    {
                        // Cells of unmapped header columns are ignored.
                        int index = columnsDataIndexes[i];
                        if (index >= 0)
                        {
                            // The type checks below are not exclusive: a sample matching several
                            // of them writes each matching part, at offsets that follow the column
                            // order built above.
                            object sample = rowValue.GetValue(i);

                            if (sample is DateTimeCell)
                            {
                                DateTimeCell data = sample as DateTimeCell;
                                // The date cell also carries the row's interrupt flag, which goes
                                // into column 0 and later drives the gray row fill.
                                row[0] = data.Interrupt;
                                row[index] = data.DateTime;
                            }

                            if (sample is SampleWithAlarms)
                            {
                                SampleWithAlarms data = sample as SampleWithAlarms;
                                // Alarm bytes are written only when the sample has alarms;
                                // otherwise both alarm columns stay DBNull, and
                                // TableValuesCellAfterData leaves them uncoloured.
                                if (data.ExistAlarms)
                                {
                                    row[index + 1] = data.Alarm1State ? 1 : 0;
                                    row[index + 2] = data.Alarm2State ? 1 : 0;
                                }
                            }

                            if (sample is AnalogSample)
                            {
                                AnalogSample data = sample as AnalogSample;
                                row[index] = data.Value;
                            }

                            // Minimum and maximum go three and four columns after the value, where
                            // the averaged channel layout placed them.
                            if (sample is AnalogAverageSample)
                            {
                                AnalogAverageSample data = sample as AnalogAverageSample;
                                row[index + 3] = data.ValueMin;
                                row[index + 4] = data.ValueMax;
                            }

                            if (sample is BinarySample)
                            {
                                BinarySample data = sample as BinarySample;
                                // Must agree with the column type chosen for binary channels
                                // above: a text title or a 0/1 byte.
                                if (this.ConfigStates.Presentation == PresentationStates.Titles)
                                {
                                    row[index] = data.ToString();
                                }
                                else
                                {
                                    row[index] = data.State ? 1 : 0;
                                }
                            }
                        }
                    }

                    valuesTable.Rows.Add(row);
                }
            }
        }

        // Import states.
        protected void ImportStates(CommonModel virtualizationChannels)
        {
            // Cleared like valuesTable, so a new Import replaces the schema.
            this.statesTable.Clear();
            this.statesTable.Columns.Clear();

            if (virtualizationChannels != null)
            {
                // Same kind of position map as in ImportValues, here from a header column to the
                // first statesTable column of its group.
                int index, count = virtualizationChannels.Header.Device.Columns.Count;
                int[] columnsDataIndexes = new int[count];
                for (int i = 0; i < columnsDataIndexes.Length; i++)
                {
                    columnsDataIndexes[i] = -1;
                }

                // Add date time column.
                int dateIndex = virtualizationChannels.Header.Device.Columns.FindIndex(x => x is DateTimeColumn);
                // Without a DateTimeColumn no columns are added, no rows are created because each
                // row needs a date, and BuildReport skips the states table.
                if (dateIndex >= 0)
                {
                    ColumnDataGrid dateTime = virtualizationChannels.Header.Device.Columns[dateIndex];

                    // The date is column 0 here; this table has no interrupt flag column.
                    index = this.statesTable.Columns.Count;
                    DataColumn dataColumn = new DataColumn(ColumnNamer.GetMainColumnName(MainColumnType.DateTime, index), typeof(DateTime));
                    dataColumn.ExtendedProperties.Add("Title", dateTime.ToString());

                    statesTable.Columns.Add(dataColumn);
                    columnsDataIndexes[dateIndex] = index;

                    for (int i = 0; i < count; i++)
                    {
                        ColumnDataGrid channelInfo = virtualizationChannels.Header.Device.Columns[i];

                        // Column names here use the column position itself, not a section number;
                        // for example, a special channel added after the date is named from
                        // positions 1 to 10.
                        index = statesTable.Columns.Count;

                        // An interrupt channel takes one text column for the cause.
                        if (channelInfo is InterruptChannel)
                        {
                            dataColumn = new DataColumn(ColumnNamer.GetMainColumnName(MainColumnType.Action, index), typeof(string));
                            dataColumn.ExtendedProperties.Add("Title", Resources.StrLocal.FixReportsStatesTitleIntCause);

                            this.statesTable.Columns.Add(dataColumn);
                            columnsDataIndexes[i] = index;
                        }
                        else if (channelInfo is MultiloggerSpecialChannel)
                        {
                            // A multilogger special channel takes ten columns: nine 0/1 state
                            // columns and a final action text column, which the row loop below
                            // writes at offsets 0 to 9 in this order. Each state column stores its
                            // width in centimetres as FixedWidth for BuildReport.
                            dataColumn = new DataColumn(ColumnNamer.GetMainColumnName(MainColumnType.State, index), typeof(byte));
                            dataColumn.ExtendedProperties.Add("Title", Resources.StrLocal.FixReportsStatesTitleAudioAlarm);
                            dataColumn.ExtendedProperties.Add("FixedWidth", 1.5f.ToString());
                            this.statesTable.Columns.Add(dataColumn);

                            dataColumn = new DataColumn(ColumnNamer.GetMainColumnName(MainColumnType.State, index + 1), typeof(byte));
                            dataColumn.ExtendedProperties.Add("Title", Resources.StrLocal.FixReportsStatesTitleAlarmOUT);
                            dataColumn.ExtendedProperties.Add("FixedWidth", 1.5f.ToString());
                            this.statesTable.Columns.Add(dataColumn);

                            dataColumn = new DataColumn(ColumnNamer.GetMainColumnName(MainColumnType.State, index + 2), typeof(byte));
                            dataColumn.ExtendedProperties.Add("Title", Resources.StrLocal.FixReportsStatesTitleExtPwrFail);
                            dataColumn.ExtendedProperties.Add("FixedWidth", 1.75f.ToString());
                            this.statesTable.Columns.Add(dataColumn);

                            dataColumn = new DataColumn(ColumnNamer.GetMainColumnName(MainColumnType.State, index + 3), typeof(byte));
                            dataColumn.ExtendedProperties.Add("Title", Resources.StrLocal.FixReportsStatesTitleMeasError);
                            dataColumn.ExtendedProperties.Add("FixedWidth", 1.5f.ToString());
                            this.statesTable.Columns.Add(dataColumn);

                            dataColumn = new DataColumn(ColumnNamer.GetMainColumnName(MainColumnType.State, index + 4), typeof(byte));
                            dataColumn.ExtendedProperties.Add("Title", Resources.StrLocal.FixReportsStatesTitleConfError);
                            dataColumn.ExtendedProperties.Add("FixedWidth", 1.5f.ToString());
                            this.statesTable.Columns.Add(dataColumn);

                            dataColumn = new DataColumn(ColumnNamer.GetMainColumnName(MainColumnType.State, index + 5), typeof(byte));
                            dataColumn.ExtendedProperties.Add("Title", Resources.StrLocal.FixReportsStatesTitleSelftestError);
                            dataColumn.ExtendedProperties.Add("FixedWidth", 1.75f.ToString());
                            this.statesTable.Columns.Add(dataColumn);

                            dataColumn = new DataColumn(ColumnNamer.GetMainColumnName(MainColumnType.State, index + 6), typeof(byte));
                            dataColumn.ExtendedProperties.Add("Title", Resources.StrLocal.FixReportsStatesTitleMemLimit);
                            dataColumn.ExtendedProperties.Add("FixedWidth", 1.75f.ToString());
                            this.statesTable.Columns.Add(dataColumn);

                            dataColumn = new DataColumn(ColumnNamer.GetMainColumnName(MainColumnType.State, index + 7), typeof(byte));
                            dataColumn.ExtendedProperties.Add("Title", Resources.StrLocal.FixReportsStatesTitleRTCError);
                            dataColumn.ExtendedProperties.Add("FixedWidth", 1.25f.ToString());
                            this.statesTable.Columns.Add(dataColumn);

                            dataColumn = new DataColumn(ColumnNamer.GetMainColumnName(MainColumnType.State, index + 8), typeof(byte));
                            dataColumn.ExtendedProperties.Add("Title", Resources.StrLocal.FixReportsStatesTitleENSignal);
                            dataColumn.ExtendedProperties.Add("FixedWidth", 1.5f.ToString());
                            this.statesTable.Columns.Add(dataColumn);

                            dataColumn = new DataColumn(ColumnNamer.GetMainColumnName(MainColumnType.Action, index + 9), typeof(string));
                            dataColumn.ExtendedProperties.Add("Title", Resources.StrLocal.FixReportsStatesTitleAction);

                            this.statesTable.Columns.Add(dataColumn);
                            columnsDataIndexes[i] = index;
                        }
                        else if (channelInfo is ULoggerSpecialChannel)
                        {
                            // A ulogger special channel takes nine columns: eight 0/1 state
                            // columns and an action text column, written at offsets 0 to 8 below
                            // in this order.
                            dataColumn = new DataColumn(ColumnNamer.GetMainColumnName(MainColumnType.State, index), typeof(byte));
                            dataColumn.ExtendedProperties.Add("Title", Resources.StrLocal.FixReportsStatesTitleAudioAlarm);
                            dataColumn.ExtendedProperties.Add("FixedWidth", 1.5f.ToString());
                            this.statesTable.Columns.Add(dataColumn);

                            dataColumn = new DataColumn(ColumnNamer.GetMainColumnName(MainColumnType.State, index + 1), typeof(byte));
                            dataColumn.ExtendedProperties.Add("Title", Resources.StrLocal.FixReportsStatesTitleLEDAlarm);
                            dataColumn.ExtendedProperties.Add("FixedWidth", 1.5f.ToString());
                            this.statesTable.Columns.Add(dataColumn);

                            dataColumn = new DataColumn(ColumnNamer.GetMainColumnName(MainColumnType.State, index + 2), typeof(byte));
                            dataColumn.ExtendedProperties.Add("Title", Resources.StrLocal.FixReportsStatesTitleExtPwrFail);
                            dataColumn.ExtendedProperties.Add("FixedWidth", 1.75f.ToString());
                            this.statesTable.Columns.Add(dataColumn);

                            dataColumn = new DataColumn(ColumnNamer.GetMainColumnName(MainColumnType.State, index + 3), typeof(byte));
                            dataColumn.ExtendedProperties.Add("Title", Resources.StrLocal.FixReportsStatesTitleMeasError);
                            dataColumn.ExtendedProperties.Add("FixedWidth", 1.5f.ToString());
                            this.statesTable.Columns.Add(dataColumn);

                            dataColumn = new DataColumn(ColumnNamer.GetMainColumnName(MainColumnType.State, index + 4), typeof(byte));
                            dataColumn.ExtendedProperties.Add("Title", Resources.StrLocal.FixReportsStatesTitleConfError);
                            dataColumn.ExtendedProperties.Add("FixedWidth", 1.5f.ToString());
                            this.statesTable.Columns.Add(dataColumn);

                            dataColumn = new DataColumn(ColumnNamer.GetMainColumnName(MainColumnType.State, index + 5), typeof(byte));
                            dataColumn.ExtendedProperties.Add("Title", Resources.StrLocal.FixReportsStatesTitleMemLimit);
                            dataColumn.ExtendedProperties.Add("FixedWidth", 1.75f.ToString());
                            this.statesTable.Columns.Add(dataColumn);

                            dataColumn = new DataColumn(ColumnNamer.GetMainColumnName(MainColumnType.State, index + 6), typeof(byte));
                            dataColumn.ExtendedProperties.Add("Title", Resources.StrLocal.FixReportsStatesTitleRTCError);
                            dataColumn.ExtendedProperties.Add("FixedWidth", 1.25f.ToString());
                            this.statesTable.Columns.Add(dataColumn);

                            dataColumn = new DataColumn(ColumnNamer.GetMainColumnName(MainColumnType.State, index + 7), typeof(byte));
                            dataColumn.ExtendedProperties.Add("Title", Resources.StrLocal.FixReportsStatesTitleLowBattery);
                            dataColumn.ExtendedProperties.Add("FixedWidth", 1.75f.ToString());
                            this.statesTable.Columns.Add(dataColumn);

                            dataColumn = new DataColumn(ColumnNamer.GetMainColumnName(MainColumnType.Action, index + 8), typeof(string));
                            dataColumn.ExtendedProperties.Add("Title", Resources.StrLocal.FixReportsStatesTitleAction);

                            this.statesTable.Columns.Add(dataColumn);
                            columnsDataIndexes[i] = index;
                        }
                    }
                }

                // A data row becomes a statesTable row only if it holds an interrupt or special
                // sample and also a date. Rows holding only measured values are left out, so
                // statesTable can have fewer rows than valuesTable.
                foreach (object[] rowValue in virtualizationChannels.Data)
                {
                    // For the first date, interrupt and special samples found in this data row,
                    // these hold the statesTable column index and the cell index within the data
                    // row; each stays -1 until found.
                    int dateColumnIndex = -1, dateDataIndex = -1;
                    int interruptColumnIndex = -1, interruptDataIndex = -1;
                    int multiloggerSpecialColumnIndex = -1, multiloggerSpecialDataIndex = -1;
                    int uLoggerSpecialColumnIndex = -1, uLoggerSpecialDataIndex = -1;

                    for (int i = 0; i < rowValue.Length; i++)
                    {
                        index = columnsDataIndexes[i];
                        if (index >= 0)
                        {
                            object sample = rowValue.GetValue(i);

                            // Only the first sample of each kind counts; a later one of the same
                            // kind in the same row is ignored.
                            if (sample is DateTimeCell)
                            {
                                if (dateDataIndex < 0)
                                {
                                    dateColumnIndex = index;
                                    dateDataIndex = i;
                                }
                            }
                            else if (sample is InterruptSample)
                            {
                                if (interruptDataIndex < 0)
                                {
                                    interruptColumnIndex = index;
                                    interruptDataIndex = i;
                                }
                            }
                            else if (sample is SpecialMLSample)
                            {
                                if (multiloggerSpecialDataIndex < 0)
                                {
                                    multiloggerSpecialColumnIndex = index;
                                    multiloggerSpecialDataIndex = i;
                                }
                            }
                            else if (sample is SpecialULSample)
                            {
                                if (uLoggerSpecialDataIndex < 0)
                                {
                                    uLoggerSpecialColumnIndex = index;
                                    uLoggerSpecialDataIndex = i;
                                }
                            }
                        }
                    }

                    // A row needs at least one state-bearing sample and a date.
                    if (interruptDataIndex >= 0 || multiloggerSpecialDataIndex >= 0 || uLoggerSpecialDataIndex >= 0)
                    {
                        if (dateDataIndex >= 0)
                        {
                            // All columns start as DBNull, so groups of channels absent from this
                            // row stay empty.
                            DataRow row = this.statesTable.NewRow();
                            for (int i = 0; i < this.statesTable.Columns.Count; i++)
                            {
                                row[i] = DBNull.Value;
                            }

                            // The cast cannot yield null, because this cell was found by an is
                            // DateTimeCell check; the same holds for the other samples below.
                            DateTimeCell sampleDateTime = rowValue.GetValue(dateDataIndex) as DateTimeCell;
                            row[dateColumnIndex] = sampleDateTime.DateTime;

                            if (interruptDataIndex >= 0)
                            {
                                InterruptSample sampleInterrupt = rowValue.GetValue(interruptDataIndex) as InterruptSample;
                                // The interrupt cause goes into the single text column of the
                                // interrupt group.
                                row[interruptColumnIndex] = sampleInterrupt.Cause;
                            }

                            if (multiloggerSpecialDataIndex >= 0)
                            {
                                SpecialMLSample sampleML = rowValue.GetValue(multiloggerSpecialDataIndex) as SpecialMLSample;
                                // Booleans become 1 or 0 for the byte state columns, in the order
                                // the columns were created; offset 9 holds the action text.
                                row[multiloggerSpecialColumnIndex] = sampleML.AudioAlarmActive ? 1 : 0;
                                row[multiloggerSpecialColumnIndex + 1] = sampleML.AlarmOutputActive ? 1 : 0;
                                row[multiloggerSpecialColumnIndex + 2] = sampleML.ExternalPowerLost ? 1 : 0;
                                row[multiloggerSpecialColumnIndex + 3] = sampleML.MeasurementError ? 1 : 0;
                                row[multiloggerSpecialColumnIndex + 4] = sampleML.ConfigurationError ? 1 : 0;
                                row[multiloggerSpecialColumnIndex + 5] = sampleML.SelfTestError ? 1 : 0;
                                row[multiloggerSpecialColumnIndex + 6] = sampleML.MemoryLimitReached ? 1 : 0;
                                row[multiloggerSpecialColumnIndex + 7] = sampleML.RTCError ? 1 : 0;
                                row[multiloggerSpecialColumnIndex + 8] = sampleML.EnableSignalActive ? 1 : 0;
                                row[multiloggerSpecialColumnIndex + 9] = sampleML.ActionText;
                            }

                            if (uLoggerSpecialDataIndex >= 0)
                            {
                                SpecialULSample sampleUL = rowValue.GetValue(uLoggerSpecialDataIndex) as SpecialULSample;
                                // Same scheme for the ulogger group, with the action text at
                                // offset 8.
                                row[uLoggerSpecialColumnIndex] = sampleUL.AudioAlarmActive ? 1 : 0;
                                row[uLoggerSpecialColumnIndex + 1] = sampleUL.LEDSignaling ? 1 : 0;
                                row[uLoggerSpecialColumnIndex + 2] = sampleUL.ExternalPowerLost ? 1 : 0;
                                row[uLoggerSpecialColumnIndex + 3] = sampleUL.MeasurementError ? 1 : 0;
                                row[uLoggerSpecialColumnIndex + 4] = sampleUL.ConfigurationError ? 1 : 0;
                                row[uLoggerSpecialColumnIndex + 5] = sampleUL.MemoryLimitReached ? 1 : 0;
                                row[uLoggerSpecialColumnIndex + 6] = sampleUL.RTCError ? 1 : 0;
                                row[uLoggerSpecialColumnIndex + 7] = sampleUL.LowBattery ? 1 : 0;
                                row[uLoggerSpecialColumnIndex + 8] = sampleUL.ActionText;
                            }

                            this.statesTable.Rows.Add(row);
                        }
                    }
                }
            }
        }
    }
}

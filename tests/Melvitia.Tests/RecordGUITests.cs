/*
 * Runs the record viewer's filter panel and table together, joined as the controller joins them. A
 * RecordModel is filled with generated rows, and the FilterViewModel collects the time range,
 * channels and alarm choice. Its apply delegate filters the model and reloads the
 * DataGridViewModel table. Each test drives filter commands through Viewer.Run, which waits for
 * background filtering to end, then reads the filtered rows' minutes and the table's columns and
 * cells. The record has one sample every ten minutes, with columns DateTime, T1, Door, Interrupts
 * and Special.
 */
using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Threading;
using Melvitia.Record.RecordDataTypes.DataGridModels.Columns;
using Melvitia.Record.RecordDataTypes.DataGridModels.Samples;
using Melvitia.Record.RecordGUI.Models;
using Melvitia.Record.RecordGUI.ViewModels;
using Melvitia.Record.RecordGUI.ViewModels.DataGridViewModels;
using Melvitia.RecordCodecs;
using Xunit;

namespace Melvitia.Tests
{
    /// <summary>
    /// The record viewer's parts that load without WPF, joined as RecordGUIController joins them: the filter
    /// panel applies its filter to the record model and the table reloads from the filtered record.
    /// </summary>
    public class RecordGUITests
    {
        /// <summary>
        /// Holds one model, filter panel and table wired together, plus any exception caught while
        /// filtering.
        /// </summary>
        private sealed class Viewer
        {
            public readonly RecordModel Model;
            public readonly FilterViewModel Filter;
            public readonly DataGridViewModel Grid;
            /// <summary>
            /// The apply delegate sets this when filtering or loading throws, so a failure away
            /// from the test thread still fails the test in Run.
            /// </summary>
            private Exception error;

            public Viewer(int rows, bool isFullVersion)
            {
                // isFullVersion is handed to the model and decides whether the Special channel
                // starts selected.
                Model = new RecordModel(new RecordData(new RecordInfo("Hall record"), ReportOutput.Record(rows)), "hall.dat", new VisionDataModel.VisionDataModel(), isFullVersion);
                Filter = new FilterViewModel(Model);
                // the table does not use its dispatcher; built by reflection as the tests do not reference WindowsBase
                Grid = (DataGridViewModel)Activator.CreateInstance(typeof(DataGridViewModel), Model, Filter, null);
                // RecordGUIController.ApplyFilter's part that loads here (the delegate field is internal)
                ApplyFilterDelegate apply = f =>
                {
                    try { Model.SetFilteredRecordDataByFilter(f); Grid.Load(); }
                    catch (Exception exc) { error = exc; }
                };
                // Setting this non-public field gives the panel the apply delegate, joining panel,
                // model and table as the controller does.
                typeof(FilterViewModel).GetField("ApplyFilterDel", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Filter, apply);
            }

            /// <summary>Runs a filter command and waits until its background work has finished.</summary>
            public void Run(System.Windows.Input.ICommand command)
            {
                command.Execute(null);
                // The run counts as done once no filtering is running and applying is disabled
                // again; the test fails after ten seconds.
                Assert.True(SpinWait.SpinUntil(() => !Filter.IsFiltering && !Filter.IsEnabledApplyFilter, 10000));
                Assert.Null(error);
            }

            public string[] Columns()
            {
                return Grid.Table.Columns.Cast<DataColumn>().Select(c => c.ColumnName).ToArray();
            }

            public int[] Minutes()
            {
                // These are the minutes of each filtered row's first cell, its sample time, so 0,
                // 10 and 20 name the first three samples.
                return Model.FilteredRecordData.Data.Select(r => ((DateTimeCell)r[0]).DateTime.Minute).ToArray();
            }
        }

        /// <summary>
        /// The time of the first generated sample; each later row is ten minutes on.
        /// </summary>
        private static readonly DateTime start = new DateTime(2026, 12, 1, 10, 0, 0);

        [Fact]
        public void TableShowsEveryColumnAndCellOfTheRecord()
        {
            Viewer viewer = new Viewer(5, false);
            DataTable table = viewer.Grid.Table;
            Assert.Equal(new[] { "DateTime", "T1", "Door", "Interrupts", "Special" }, viewer.Columns());
            // Captions are the header columns' text, while the names are the time and channel
            // property names.
            Assert.Equal(viewer.Model.PreparedRecordData.Header.Device.Columns.Select(c => c.ToString()), table.Columns.Cast<DataColumn>().Select(c => c.Caption));
            Assert.Equal(5, table.Rows.Count);
            // Every cell is a string: row 1 carries the alarm text in Special, and row 2 carries
            // the closed door and a power loss.
            Assert.Equal(new object[] { start.AddMinutes(10).ToString(), "21.3", "Open", "", "Alarm sounded" }, table.Rows[1].ItemArray);
            Assert.Equal(new object[] { start.AddMinutes(20).ToString(), "22.3", "Closed", "Power lost", "" }, table.Rows[2].ItemArray);
            // A failed T1 reading shows as Err and its code.
            Assert.Equal("Err 21", table.Rows[3][1]);
        }

        [Fact]
        public void FilterByDateChannelsAndAlarmsReachesTableAndClearRestoresAll()
        {
            Viewer viewer = new Viewer(5, false);
            // Times are times of day, and the range 10:10 to 10:30 keeps both ends.
            viewer.Filter.StartTime = new TimeSpan(10, 10, 0);
            viewer.Filter.EndTime = new TimeSpan(10, 30, 0);
            viewer.Filter.Channels.Single(c => c.Channel.PropertyNameColumn == "Door").IsSelected = false;
            viewer.Run(viewer.Filter.ApplyFilterCommand);
            // Rows at 10, 20 and 30 fall in the range, and hiding Door drops its column.
            Assert.Equal(new[] { 10, 20, 30 }, viewer.Minutes());
            Assert.Equal(new[] { "DateTime", "T1", "Interrupts", "Special" }, viewer.Columns());
            Assert.Equal(3, viewer.Grid.Table.Rows.Count);
            // Clear becomes available once a filter is in force.
            Assert.True(viewer.Filter.IsEnabledClearFilter);

            viewer.Filter.Alarms.IsOnlyAlarms = true;
            viewer.Run(viewer.Filter.ApplyFilterCommand);
            // Only the row at minute 10 has an alarm, the one whose Special reads Alarm sounded.
            Assert.Equal(new[] { 10 }, viewer.Minutes());
            Assert.Equal("Alarm sounded", viewer.Grid.Table.Rows.Cast<DataRow>().Single()["Special"]);

            viewer.Run(viewer.Filter.ClearFilterCommand);
            // Clear brings back every row and column and disables itself.
            Assert.Equal(new[] { 0, 10, 20, 30, 40 }, viewer.Minutes());
            Assert.Equal(5, viewer.Columns().Length);
            Assert.False(viewer.Filter.IsEnabledClearFilter);
        }

        [Fact]
        public void DeviceStatesAreShownUnlessTheVersionIsFull()
        {
            Viewer limited = new Viewer(3, false);
            // In the limited version Special starts selected, so the default filter shows
            // everything and Clear is off.
            Assert.True(limited.Filter.Channels.Single(c => c.Channel is SpecialChannel).IsSelected);
            Assert.False(limited.Filter.IsEnabledClearFilter);
            limited.Run(limited.Filter.ApplyFilterCommand);
            Assert.Contains("Special", limited.Columns());

            Viewer full = new Viewer(3, true);
            // In the full version Special starts hidden, so not all channels are selected and
            // Clear is on from the start.
            Assert.False(full.Filter.Channels.Single(c => c.Channel is SpecialChannel).IsSelected);
            Assert.False(full.Filter.IsAllChannels);
            Assert.True(full.Filter.IsEnabledClearFilter);
            full.Run(full.Filter.ApplyFilterCommand);
            Assert.DoesNotContain("Special", full.Columns());
        }

        [Fact]
        public void FilterEdgesEmptyRangeEndOnlyNoChannelAndNoAlarm()
        {
            Viewer viewer = new Viewer(5, false);
            // a range between two samples, then one whose start is after its end: no row, the columns stay
            viewer.Filter.StartTime = new TimeSpan(10, 11, 0);
            viewer.Filter.EndTime = new TimeSpan(10, 19, 0);
            // The range 10:11 to 10:19 holds no sample, so the table is emptied but keeps all five
            // columns, and Clear is on.
            viewer.Run(viewer.Filter.ApplyFilterCommand);
            Assert.Empty(viewer.Minutes());
            Assert.Equal(0, viewer.Grid.Table.Rows.Count);
            Assert.Equal(5, viewer.Columns().Length);
            Assert.True(viewer.Filter.IsEnabledClearFilter);
            viewer.Filter.StartTime = new TimeSpan(10, 40, 0);
            viewer.Filter.EndTime = new TimeSpan(10, 0, 0);
            // A start after the end is accepted and selects nothing.
            viewer.Run(viewer.Filter.ApplyFilterCommand);
            Assert.Empty(viewer.Minutes());

            // only the end moved earlier: the range still applies
            viewer.Filter.SetMinDateTime();
            // SetMinDateTime put the start back at the first sample, so an end of 10:20 leaves
            // rows 0, 10 and 20.
            viewer.Filter.EndTime = new TimeSpan(10, 20, 0);
            viewer.Run(viewer.Filter.ApplyFilterCommand);
            Assert.Equal(new[] { 0, 10, 20 }, viewer.Minutes());

            // every channel hidden: the time column and every row of the range stay
            viewer.Filter.HideShowAllChannelsCommand.Execute(null);
            // With all channels hidden only the time column stays, while the rows still follow the
            // 10:00 to 10:20 range.
            viewer.Run(viewer.Filter.ApplyFilterCommand);
            Assert.Equal(new[] { "DateTime" }, viewer.Columns());
            Assert.Equal(3, viewer.Grid.Table.Rows.Count);

            // only alarms, but the channels in alarm are hidden: no row
            viewer.Filter.HideShowAllChannelsCommand.Execute(null);
            // The second toggle above showed the channels again, since Interrupts and Special
            // return below. SetMaxDateTime puts the end back at the last sample.
            viewer.Filter.SetMaxDateTime();
            viewer.Filter.Channels.Where(c => c.Channel is AnalogChannel || c.Channel is BinaryChannel).ToList().ForEach(c => c.IsSelected = false);
            viewer.Filter.Alarms.IsOnlyAlarms = true;
            viewer.Run(viewer.Filter.ApplyFilterCommand);
            // No row is left, and the columns are the time plus the two channels that are neither
            // analog nor binary.
            Assert.Empty(viewer.Minutes());
            Assert.Equal(new[] { "DateTime", "Interrupts", "Special" }, viewer.Columns());
        }
    }
}

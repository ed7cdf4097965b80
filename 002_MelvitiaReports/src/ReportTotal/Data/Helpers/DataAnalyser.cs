/*
 * Reduces one channel's table rows to summary statistics for a report: sample time span, analog
 * minimum, maximum, mean, deviation, MKT and counts, or binary state durations, plus two alarm
 * episode summaries. Each Analyse overload calls Initialize, walks the rows in order and passes
 * every row that has a DateTimeCell to AnalyseAnalog or AnalyseBinary and then to AnalyseAlarms
 * once per alarm. The helpers keep their carried state in ref locals owned by the caller. Results
 * are read back through the four interface views, all backed by this one struct.
 */
using System;
using System.Collections.Generic;

using Melvitia.Record.RecordDataTypes.DataGridModels.Columns;
using Melvitia.Record.RecordDataTypes.DataGridModels.Samples;
using Melvitia.Reports.ReportTotal.Data.Helpers.Interfaces;
using Melvitia.Utils.ConvertUtils;

using Melvitia.Quantities;
using Melvitia.Configuration.Types;

namespace Melvitia.Reports.ReportTotal.Data.Helpers
{
    /// <summary>
    /// A struct, so the interface properties at the end return a boxed copy taken when read. Scalar
    /// results in that copy do not change on a later Analyse, but the two state arrays are shared
    /// references and do.
    /// </summary>
    internal struct DataAnalyser :
        IRecordInfoData,
        IAnalogStatsData,
        IBinaryStatsData,
        IAlarmStatsData
    {
        /// <summary>
        /// Fixed title of binary state slot 2, which collects time spent in interrupted samples.
        /// </summary>
        private static readonly string BIN_STATE_INTERRUPT = Resources.StrLocal.FixReportsTotalAnalyserBinStateInterrupt;
        private static readonly string REC_VALUES_AVERAGE = Resources.StrLocal.FixReportsTotalAnalyserRecValuesAverage;
        private static readonly string REC_VALUES_SAMPLE = Resources.StrLocal.FixReportsTotalAnalyserRecValuesSample;

        /// <summary>
        /// Set by the analog overload from the column's IsAverageValue flag; the binary overload
        /// leaves it null.
        /// </summary>
        private string fRecordedValues;

        string IRecordInfoData.RecordedValues { get { return fRecordedValues; } }

        /// <summary>
        /// Earliest and latest time of a row whose channel cell is an AnalogSample or BinarySample,
        /// whatever that sample's state.
        /// </summary>
        private DateTime fFirstTime;
        private DateTime fLastTime;

        DateTime IRecordInfoData.FirstTime { get { return fFirstTime; } }
        DateTime IRecordInfoData.LastTime { get { return fLastTime; } }

        /// <summary>
        /// Times of the first sample that reached the current extreme; ties keep the earlier time
        /// because the comparisons are strict.
        /// </summary>
        private DateTime fMinimumTime;
        private DateTime fMaximumTime;
        private float fMinimumValue;
        private float fMaximumValue;
        private float fAverageValue;
        private float fStDevValue;
        private float fMKTValue;
        /// <summary>
        /// Valid values, error samples and interrupt flags seen; values in any other state fall in
        /// none of these counts.
        /// </summary>
        private int fValuesCount;
        private int fErrorsCount;
        private int fInterruptsCount;
        /// <summary>
        /// True when the last analog sample with a valid or error state was an error.
        /// </summary>
        private bool fCurrentError;

        DateTime IAnalogStatsData.MinimumTime { get { return fMinimumTime; } }
        DateTime IAnalogStatsData.MaximumTime { get { return fMaximumTime; } }
        float IAnalogStatsData.MinimumValue { get { return fMinimumValue; } }
        float IAnalogStatsData.MaximumValue { get { return fMaximumValue; } }
        float IAnalogStatsData.AverageValue { get { return fAverageValue; } }
        float IAnalogStatsData.StDevValue { get { return fStDevValue; } }
        float IAnalogStatsData.MKTValue { get { return fMKTValue; } }
        int IAnalogStatsData.ValuesCount { get { return fValuesCount; } }
        int IAnalogStatsData.ErrorsCount { get { return fErrorsCount; } }
        int IAnalogStatsData.InterruptsCount { get { return fInterruptsCount; } }
        bool IAnalogStatsData.CurrentError { get { return fCurrentError; } }

        /// <summary>
        /// Slot 0 is the low state, slot 1 the high state, slot 2 interrupts.
        /// </summary>
        private BinaryStateData[] fBinaryStates;

        private struct BinaryStateData : IBinaryStateData
        {
            public string State { get; set; }
            public TimeSpan Duration { get; set; }
            public int ChangesCount { get; set; }
        }

        /// <summary>
        /// Returns a boxed copy of the entry, so writing through the result would not change this
        /// struct.
        /// </summary>
        IBinaryStateData IBinaryStatsData.this[int index] { get { return fBinaryStates[index]; } }

        /// <summary>
        /// Resets every result so one instance can be reused across channels; each Analyse overload
        /// must call it first.
        /// </summary>
        private void Initialize()
        {
            fRecordedValues = null;

            // Reversed sentinels, so the first real time or value always replaces them; with no
            // samples they stay as MaxValue and MinValue.
            fFirstTime = DateTime.MaxValue;
            fLastTime = DateTime.MinValue;

            fMinimumTime = DateTime.MaxValue;
            fMaximumTime = DateTime.MinValue;
            fMinimumValue = float.MaxValue;
            fMaximumValue = float.MinValue;
            // NaN marks statistics not yet computed; they stay NaN when no valid value was pushed
            // or for a binary channel.
            fAverageValue = float.NaN;
            fStDevValue = float.NaN;
            fMKTValue = float.NaN;
            fValuesCount = 0;
            fErrorsCount = 0;
            fInterruptsCount = 0;
            fCurrentError = false;

            // The arrays are allocated once and overwritten in place on later calls.
            if (fBinaryStates == null)
                fBinaryStates = new BinaryStateData[3];

            fBinaryStates[0].State = null;
            fBinaryStates[0].Duration = new TimeSpan(0);
            fBinaryStates[0].ChangesCount = 0;
            fBinaryStates[1].State = null;
            fBinaryStates[1].Duration = new TimeSpan(0);
            fBinaryStates[1].ChangesCount = 0;
            fBinaryStates[2].State = BIN_STATE_INTERRUPT;
            fBinaryStates[2].Duration = new TimeSpan(0);
            fBinaryStates[2].ChangesCount = 0;

            if (fAlarmStates == null)
                fAlarmStates = new AlarmStateData[2];

            fAlarmStates[0].Condition = null;
            fAlarmStates[0].Duration = new TimeSpan(0);
            fAlarmStates[0].Hysteresis = float.NaN;
            fAlarmStates[0].FirstTime = DateTime.MaxValue;
            fAlarmStates[0].LastTime = DateTime.MinValue;
            fAlarmStates[0].LongestDuration = new TimeSpan(0);
            fAlarmStates[0].TotalDuration = new TimeSpan(0);
            fAlarmStates[0].EventsCount = 0;
            // CurrentStatus means "not in alarm", so it starts true before any sample.
            fAlarmStates[0].CurrentStatus = true;

            fAlarmStates[1].Condition = null;
            fAlarmStates[1].Duration = new TimeSpan(0);
            fAlarmStates[1].Hysteresis = float.NaN;
            fAlarmStates[1].FirstTime = DateTime.MaxValue;
            fAlarmStates[1].LastTime = DateTime.MinValue;
            fAlarmStates[1].LongestDuration = new TimeSpan(0);
            fAlarmStates[1].TotalDuration = new TimeSpan(0);
            fAlarmStates[1].EventsCount = 0;
            fAlarmStates[1].CurrentStatus = true;
        }

        /// <summary>
        /// isFirstValue is owned by the caller and set to false by the first Cell seen. Interrupt
        /// flags on later cells are counted even when the cell is not an AnalogSample.
        /// </summary>
        private void AnalyseAnalog(
            object cell, DateTime currentDateTime, RunningStats rStats, RunningMKT rMKT, bool isFahrenheitMKT,
            ref bool isFirstValue)
        {
            var hintCell = cell as Melvitia.Record.RecordDataTypes.DataGridModels.Samples.Cell;
            if (hintCell != null)
            {
                // The first sample's interrupt flag is never counted, because nothing precedes it
                // to interrupt.
                if (isFirstValue)
                    isFirstValue = false;
                else if (hintCell.Interrupt)
                    fInterruptsCount++;
                var analSample = cell as AnalogSample;
                if (analSample != null)
                {
                    if (fFirstTime > currentDateTime)
                        fFirstTime = currentDateTime;
                    if (fLastTime < currentDateTime)
                        fLastTime = currentDateTime;
                    // Only NotState values feed the extremes, statistics and MKT; Error only
                    // counts, and any other state is ignored.
                    if (analSample.Value.State == FloatStateEnum.NotState)
                    {
                        float val = analSample.Value.Value;
                        if (fMinimumValue > val)
                        {
                            fMinimumTime = currentDateTime;
                            fMinimumValue = val;
                        }
                        if (fMaximumValue < val)
                        {
                            fMaximumTime = currentDateTime;
                            fMaximumValue = val;
                        }
                        // Statistics use the value in the channel's own unit, before any
                        // conversion for MKT.
                        rStats.Push(val);
                        if (isFahrenheitMKT)
                            val = UnitConverter.ConvertValue(val, TemperatureUnitEnum.Fahrenheit, TemperatureUnitEnum.Celsius);
                        // MKT works in Kelvin: 77 °F becomes 25 °C, pushed as 298.15.
                        rMKT.Push((float)(val + 273.15));
                        fValuesCount++;
                        fCurrentError = false;
                    }
                    else if (analSample.Value.State == FloatStateEnum.Error)
                    {
                        fErrorsCount++;
                        fCurrentError = true;
                    }
                }
            }
        }

        /// <summary>
        /// lastDateTime and lastState carry the previous sample between calls; DateTime.MinValue
        /// means none seen yet.
        /// </summary>
        private void AnalyseBinary(
            object cell, DateTime currentDateTime, ref DateTime lastDateTime, ref bool lastState)
        {
            var binSample = cell as BinarySample;
            if (binSample != null)
            {
                if (fFirstTime > currentDateTime)
                    fFirstTime = currentDateTime;
                if (fLastTime < currentDateTime)
                    fLastTime = currentDateTime;
                if (lastDateTime != DateTime.MinValue)
                {
                    if (binSample.Interrupt)
                    {
                        // An interrupted sample charges the gap since the previous sample to slot
                        // 2 and counts one interrupt per such sample.
                        fBinaryStates[2].Duration = fBinaryStates[2].Duration.Add(currentDateTime - lastDateTime);
                        fBinaryStates[2].ChangesCount++;
                    }
                    else
                    {
                        // The gap belongs to the state held since the previous sample, so it goes
                        // to lastState. For example, high at 0 s, high at 10 s and low at 20 s
                        // give high 20 s and low 0 s.
                        if (lastState)
                            fBinaryStates[1].Duration = fBinaryStates[1].Duration.Add(currentDateTime - lastDateTime);
                        else
                            fBinaryStates[0].Duration = fBinaryStates[0].Duration.Add(currentDateTime - lastDateTime);
                        // A change is counted for the state being entered; in the example above
                        // that gives one change for high and one for low.
                        if (binSample.State != lastState)
                        {
                            if (binSample.State)
                                fBinaryStates[1].ChangesCount++;
                            else
                                fBinaryStates[0].ChangesCount++;
                        }
                    }
                }
                else
                {
                    // The first sample counts as entering its state but adds no duration.
                    if (binSample.State)
                        fBinaryStates[1].ChangesCount++;
                    else
                        fBinaryStates[0].ChangesCount++;
                }
                // Updated even after an interrupted sample, so the next gap is charged to that
                // sample's state.
                lastDateTime = currentDateTime;
                lastState = binSample.State;
            }
        }

        /// <summary>
        /// CurrentStatus holds the negation of isInAlarm after the most recent processed row.
        /// </summary>
        private struct AlarmStateData : IAlarmStateData
        {
            public string Condition { get; set; }
            public TimeSpan Duration { get; set; }
            public float Hysteresis { get; set; }
            public DateTime FirstTime { get; set; }
            public DateTime LastTime { get; set; }
            public TimeSpan LongestDuration { get; set; }
            public TimeSpan TotalDuration { get; set; }
            public int EventsCount { get; set; }
            public bool CurrentStatus { get; set; }
        }

        private AlarmStateData[] fAlarmStates;

        IAlarmStateData IAlarmStatsData.this[int index] { get { return fAlarmStates[index]; } }

        /// <summary>
        /// firstAlarmDateTime holds the start of the open episode for this alarm, or MaxValue when
        /// none is open. An index above 1 does nothing.
        /// </summary>
        private void AnalyseAlarms(
            uint alarmStateIndex, bool isLastSample, object cell, DateTime currentDateTime,
            ref DateTime firstAlarmDateTime, ref bool existsAtLeastOneAlarm)
        {
            if (alarmStateIndex <= 1)
            {
                bool isInAlarm;
                // A cell without alarm data inherits the previous row's alarm status, judged by
                // whether an episode is still open.
                if (cell is SampleWithAlarms && (cell as SampleWithAlarms).ExistAlarms)
                {
                    var alarmSample = (cell as SampleWithAlarms);
                    isInAlarm = alarmStateIndex == 0 ? alarmSample.Alarm1State : alarmSample.Alarm2State;
                    existsAtLeastOneAlarm = true;
                }
                else
                    isInAlarm = firstAlarmDateTime != DateTime.MaxValue;

                if (isInAlarm)
                {
                    if (fAlarmStates[alarmStateIndex].FirstTime > currentDateTime)
                        fAlarmStates[alarmStateIndex].FirstTime = currentDateTime;
                    if (fAlarmStates[alarmStateIndex].LastTime < currentDateTime)
                        fAlarmStates[alarmStateIndex].LastTime = currentDateTime;
                    // The first in-alarm row of an episode records its start and counts one event.
                    if (firstAlarmDateTime == DateTime.MaxValue)
                    {
                        firstAlarmDateTime = currentDateTime;
                        fAlarmStates[alarmStateIndex].EventsCount++;
                    }
                }
                // An episode closes on the first row out of alarm, or on the last row, so its
                // length runs up to that row. In alarm at 10:00 and 10:05, then out at 10:10,
                // gives 10 minutes.
                if ((!isInAlarm || isLastSample) && (firstAlarmDateTime != DateTime.MaxValue))
                {
                    // If the episode starts on the last row, diff is zero but the event still
                    // counts.
                    TimeSpan diff = currentDateTime - firstAlarmDateTime;
                    if (fAlarmStates[alarmStateIndex].LongestDuration < diff)
                        fAlarmStates[alarmStateIndex].LongestDuration = diff;
                    fAlarmStates[alarmStateIndex].TotalDuration = fAlarmStates[alarmStateIndex].TotalDuration.Add(diff);
                    firstAlarmDateTime = DateTime.MaxValue;
                }
                fAlarmStates[alarmStateIndex].CurrentStatus = !isInAlarm;
            }
        }

        /// <summary>
        /// Each view returns this boxed, so read them only after Analyse has finished.
        /// </summary>
        public IRecordInfoData RecordInfo { get { return this; } }
        public IAnalogStatsData AnalogStats { get { return this; } }
        public IBinaryStatsData BinaryStats { get { return this; } }
        public IAlarmStatsData AlarmStats { get { return this; } }

        /// <summary>
        /// Both alarms are read from the same channel cell as the analog value. Rows whose
        /// date-time cell is not a DateTimeCell are skipped entirely.
        /// </summary>
        public void Analyse(
            List<object[]> rows,
            DateTimeColumn dateTimeColumn, int dateTimeIndex,
            AnalogChannel channelColumn, int channelIndex,
            ParamsStatistics paramsStatistics)
        {
            Initialize();

            fRecordedValues = channelColumn.IsAverageValue ? REC_VALUES_AVERAGE : REC_VALUES_SAMPLE;

            // Analog
            bool isFirstValue = true;

            // Alarm
            bool existsAtLeastOneAlarm = false;
            // MaxValue marks that no alarm episode is open.
            DateTime alarmDT1 = DateTime.MaxValue;
            DateTime alarmDT2 = DateTime.MaxValue;

            // MKT
            RunningStats rStats = new RunningStats();
            RunningMKT rMKT = new RunningMKT();
            // The activation energy is handed to the MKT accumulator before any value is pushed.
            rMKT.DeltaH = paramsStatistics.ActivationEnergy;

            for (int row = 0; row < rows.Count; row++)
            {
                var rowItems = rows[row];

                // DateTime
                var cell = rowItems[dateTimeIndex];
                var dtCell = (cell as DateTimeCell);
                if (dtCell != null)
                {
                    var currentDateTime = dtCell.DateTime;

                    // Analog
                    cell = rowItems[channelIndex];
                    // Based on the row index, so a final row without a DateTimeCell means no
                    // processed row is treated as the last.
                    bool isLastSample = (row == rows.Count - 1);

                    AnalyseAnalog(cell, currentDateTime, rStats, rMKT, paramsStatistics.IsFahrenheitsMKT, ref isFirstValue);

                    // Alarm 1
                    AnalyseAlarms(0, isLastSample, cell, currentDateTime, ref alarmDT1, ref existsAtLeastOneAlarm);

                    // Alarm 2
                    AnalyseAlarms(1, isLastSample, cell, currentDateTime, ref alarmDT2, ref existsAtLeastOneAlarm);
                }
            }
            // Mean and deviation are only taken when at least one valid value was pushed;
            // otherwise they stay NaN.
            if (rStats.Count > 0)
            {
                fAverageValue = rStats.Mean;
                fStDevValue = rStats.StandardDeviation;
            }
            if (rMKT.Count > 0)
            {
                // Converts the Kelvin result back to Celsius and, when the channel is in
                // Fahrenheit, back to Fahrenheit: 298.15 gives 25 °C and then 77 °F.
                float mkt = (float)(rMKT.Value - 273.15);
                if (paramsStatistics.IsFahrenheitsMKT)
                    mkt = UnitConverter.ConvertValue(mkt, TemperatureUnitEnum.Celsius, TemperatureUnitEnum.Fahrenheit);
                fMKTValue = mkt;
            }
        }

        /// <summary>
        /// Fills the binary state slots and alarms; the analog results keep their Initialize
        /// sentinels.
        /// </summary>
        public void Analyse(
            List<object[]> rows,
            DateTimeColumn dateTimeColumn, int dateTimeIndex,
            BinaryChannel channelColumn, int channelIndex,
            ParamsStatistics paramsStatistics)
        {
            Initialize();

            // Titles for slots 0 and 1 come from the column's low and high state names.
            fBinaryStates[0].State = channelColumn.StateLTitle;
            fBinaryStates[1].State = channelColumn.StateHTitle;

            // Binary
            bool lastState = false;
            DateTime lastDateTime = DateTime.MinValue;

            // Alarm
            bool existsAtLeastOneAlarm = false;
            DateTime alarmDT1 = DateTime.MaxValue;
            DateTime alarmDT2 = DateTime.MaxValue;

            for (int row = 0; row < rows.Count; row++)
            {
                var rowItems = rows[row];

                // DateTime
                var cell = rowItems[dateTimeIndex];
                var dtCell = (cell as DateTimeCell);
                if (dtCell != null)
                {
                    var currentDateTime = dtCell.DateTime;

                    // Binary
                    cell = rowItems[channelIndex];
                    bool isLastSample = (row == rows.Count - 1);

                    AnalyseBinary(cell, currentDateTime, ref lastDateTime, ref lastState);

                    // Alarm 1
                    AnalyseAlarms(0, isLastSample, cell, currentDateTime, ref alarmDT1, ref existsAtLeastOneAlarm);

                    // Alarm 2
                    AnalyseAlarms(1, isLastSample, cell, currentDateTime, ref alarmDT2, ref existsAtLeastOneAlarm);
                }
            }
        }
    }
}

/*
 * Checks the shared decoding and arithmetic that live values pass through. Device readings are
 * decoded into numbered channels with values, extremes and alarm flags, and humidity and
 * sensor-resistance formulas turn inputs into quantities. Unit converters and equality rules are
 * tested, and a timer advances the device clock between readings. Inputs are FloatAndState values
 * made by Ok and Err. The humidity and resistance tests also feed Err to show that a failed input
 * comes back as that very object. The only state the tests share is the static Err instance.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using Melvitia.CommService.Common;
using Melvitia.CommService.Common.OperationThreads.Multilogger;
using Melvitia.CommService.Common.OperationThreads.ULogger;
using Melvitia.Configuration.Types;
using Melvitia.Configuration.Types.ULogger;
using Melvitia.Quantities;
using Melvitia.Types;
using Melvitia.Types.CurrentMeasuredData.Multilogger;
using Melvitia.Utils.ConvertUtils;
using Xunit;

namespace Melvitia.Tests
{
    /// <summary>
    /// Rules of the program's common code that the display's live values rest on.
    /// </summary>
    public class CommonTests
    {
        /// <summary>
        /// One shared error value with code 4. The formula tests compare results with it by
        /// reference, so it has to stay a single instance.
        /// </summary>
        private static readonly FloatAndState Err = new FloatAndStateCommon(4, FloatStateEnum.Error);

        private static FloatAndState Ok(double value) { return new FloatAndStateCommon((float)value, FloatStateEnum.OK); }

        /// <summary>
        /// Builds readings offset+1 to offset+count, with the third always Err; for example
        /// Values(8, -10) gives -9, -8, Err, -6, -5, -4, -3, -2.
        /// </summary>
        private static FloatAndState[] Values(int count, int offset)
        {
            return Enumerable.Range(1, count).Select(i => i == 3 ? Err : Ok(offset + i)).ToArray();
        }

        [Fact]
        public void ULoggerReadingFillsChannelsOneToEightWithValuesAndAlarms()
        {
            DateTime pc = DateTime.Now;
            // Values, minimums and maximums for eight channels, then the two alarm masks 0x81 and
            // 0x04 and four device-time bytes; no assertion rests on the remaining arguments.
            var data = new ULoggerReadCurrentMeasuredDataResponseData(
                Values(8, 0), Values(8, -10), Values(8, 10), 0x81, 0x04, new byte[] { 0x80, 0, 0x0E, 0x10 }, 0, 80, 5, null, null, null);
            var decoded = new ULoggerCurrentMeasuredDataDecoded();
            decoded.ComputeValues(data, pc);

            var ch = decoded.Channels.Cast<ULoggerChannelCurrentMeasuredDataDecoded>().ToList();
            // The decoded set holds thirteen channels: the eight read values in order, then five
            // whose Actual stays null, matching the five default entries appended here.
            Assert.Equal(data.Values.Concat(new FloatAndState[5]), ch.Select(c => c.Actual));
            // Only channels one to eight get minimums and maximums, taken in order from Mins and
            // then Maxs.
            Assert.Equal(data.Mins.Concat(data.Maxs), ch.Take(8).Select(c => c.Min).Concat(ch.Take(8).Select(c => c.Max)));
            // Bit n of the first mask raises Alarm1 on channel n+1: 0x81 sets bits 0 and 7, hence
            // channels 1 and 8. In the same way, 0x04 in the second mask gives Alarm2 on channel
            // 3.
            Assert.Equal(new[] { 1, 8 }, ch.Where(c => c.Alarm1).Select(c => c.Number));
            Assert.Equal(new[] { 3 }, ch.Where(c => c.Alarm2).Select(c => c.Number));
            // IsAlarm is set wherever either alarm is, the union of {1, 8} and {3}.
            Assert.Equal(new[] { 1, 3, 8 }, ch.Where(c => c.IsAlarm).Select(c => c.Number));
            // Every read channel carries the same two times: the device time the four bytes give,
            // and the PC time passed to ComputeValues unchanged.
            Assert.All(ch.Take(8), c => Assert.Equal(new[] { new DateTime(2068, 1, 19, 4, 14, 8), pc }, new[] { c.ValueTime, c.ValuePCTime }));
        }

        [Fact]
        public void MultiloggerReadingFillsSixteenChannelsAndTheDeviceState()
        {
            var data = new MultiloggerCurrentMeasuredData(
                Values(16, 0), Values(16, -10), Values(16, 10), 0x8000, 0x0001, new byte[] { 0, 0, 0, 60 }, 0x8080, 42);
            var decoded = new MultiloggerCurrentMeassuredDataDecoded();
            decoded.ComputeValues(data, DateTime.Now);

            var ch = decoded.Channels.Cast<MultiloggerChannelCurrentMeassuredDataDecoded>().ToList();
            Assert.Equal(data.Values, ch.Select(c => c.Actual));
            // Bit 15 of 0x8000 gives Alarm1 on channel 16, and bit 0 of 0x0001 gives Alarm2 on
            // channel 1.
            Assert.Equal(new[] { 16 }, ch.Where(c => c.Alarm1).Select(c => c.Number));
            Assert.Equal(new[] { 1 }, ch.Where(c => c.Alarm2).Select(c => c.Number));
            Assert.Equal(new[] { 1, 16 }, ch.Where(c => c.IsAlarm).Select(c => c.Number));
            // The state and memory bytes reach DeviceState and MemoryState unchanged. The casts to
            // ushort and byte are needed because boxed values only compare equal when their types
            // match.
            Assert.Equal(new object[] { new DateTime(2000, 1, 1, 0, 1, 0), (ushort)0x8080, (byte)42 }, new object[] { decoded.DeviceTime, decoded.DeviceState, decoded.MemoryState });

            // A second reading with both masks zero clears every alarm. The ch list still holds
            // the channels from the first call, so this passes only if ComputeValues updates those
            // same channel objects rather than making new ones.
            decoded.ComputeValues(new MultiloggerCurrentMeasuredData(data.Values, data.Mins, data.Maxs, 0, 0, data.Time, 0, 42), DateTime.Now);
            Assert.DoesNotContain(ch, c => c.IsAlarm);
        }

        /// <summary>Reference values of moist air at 101325 Pa (RelHum corrects a sensor's 50 % at 25 °C); a failed input gives its error.</summary>
        [Theory]
        [InlineData("DewPoint", 20, 50, 9.26, 0.05)]
        [InlineData("DewPointOld", 20, 50, 9.26, 0.05)]
        [InlineData("AbsHum", 20, 50, 8.65, 0.05)]
        [InlineData("MixRatio", 20, 50, 7.26, 0.05)]
        [InlineData("SpecHum", 20, 50, 7.21, 0.05)]
        [InlineData("SpecEnth", 20, 50, 38.5, 0.1)]
        [InlineData("Humidex", 30, 50, 36.3, 0.2)]
        [InlineData("RelHum", 25, 50, 49.97, 0.02)]
        public void HumidityQuantitiesMatchReferenceValues(string quantity, double t, double rh, double expected, double tolerance)
        {
            // Each quantity is computed from temperature and relative humidity. Then each input is
            // failed in turn, and the result must be that same Err object, not a new error.
            FloatAndState result = Humidity(quantity)(Ok(t), Ok(rh));
            Assert.Equal(FloatStateEnum.OK, result.State);
            Assert.InRange(result.Value, expected - tolerance, expected + tolerance);
            Assert.Same(Err, Humidity(quantity)(Err, Ok(rh)));
            Assert.Same(Err, Humidity(quantity)(Ok(t), Err));
        }

        /// <summary>
        /// Maps the InlineData name to its formula; the formulas that take pressure get 101325 Pa.
        /// </summary>
        private static Func<FloatAndState, FloatAndState, FloatAndState> Humidity(string quantity)
        {
            switch (quantity)
            {
                case "DewPoint": return Calculations.CalcDewPoint_New;
                case "DewPointOld": return Calculations.CalcDewPoint_Old;
                case "AbsHum": return Calculations.CalcAbsHum;
                case "MixRatio": return (t, rh) => Calculations.CalcMixRatio(t, rh, 101325);
                case "SpecHum": return (t, rh) => Calculations.CalcSpecHum(t, rh, 101325);
                case "SpecEnth": return (t, rh) => Calculations.CalcSpecEnth(t, rh, 101325);
                case "Humidex": return (t, rh) => Calculations.CalcHumIndex(t, rh, 101325);
                // CalcRelHum takes humidity first and temperature second, so the lambda swaps the
                // arguments.
                default: return (t, rh) => Calculations.CalcRelHum(rh, t);
            }
        }

        /// <summary>Pt1000 (IEC 60751) and Ni1000 (DIN 43760) table values; a failed reading gives its error.</summary>
        [Theory]
        [InlineData(false, 1000.0, 0)]
        [InlineData(false, 1385.055, 100)]
        [InlineData(false, 602.558, -100)]
        [InlineData(true, 1617.8, 100)]
        [InlineData(true, 695.2, -60)]
        public void ResistanceGivesTheSensorsTemperature(bool nickel, double ohms, double celsius)
        {
            // Both conversions map one reading in ohms to degrees Celsius within 0.05, and a
            // failed reading must come back as the Err object itself.
            Func<FloatAndState, FloatAndState> sensor = nickel ? (Func<FloatAndState, FloatAndState>)Calculations.CalcTemp_Ni : Calculations.CalcTemp_Pt1000;
            Assert.InRange(sensor(Ok(ohms)).Value, celsius - 0.05, celsius + 0.05);
            Assert.Same(Err, sensor(Err));
        }

        [Theory]
        [InlineData(100, TemperatureUnitEnum.Celsius, TemperatureUnitEnum.Fahrenheit, 212)]
        [InlineData(98.6, TemperatureUnitEnum.FAHRENHEIT, TemperatureUnitEnum.CELSIUS, 37)]
        public void TemperatureConverts(float value, TemperatureUnitEnum from, TemperatureUnitEnum to, double expected)
        {
            // Both spellings of each unit name are used, and they must convert alike: 100 °C gives
            // 212 °F, and 98.6 °F gives 37 °C, within 0.01.
            Assert.InRange(UnitConverter.ConvertValue(value, from, to), expected - 0.01, expected + 0.01);
        }

        /// <summary>A ULogger's barometer reading, in pascals for the humidity quantities.</summary>
        [Theory]
        [InlineData(ConfPressTypeEnum.HPA, 1013.25)]
        [InlineData(ConfPressTypeEnum.MBAR, 1013.25)]
        [InlineData(ConfPressTypeEnum.KPA, 101.325)]
        [InlineData(ConfPressTypeEnum.MMHG, 760)]
        [InlineData(ConfPressTypeEnum.INHG, 29.921)]
        [InlineData(ConfPressTypeEnum.PSI, 14.696)]
        public void BarometerReadingConvertsToPascals(ConfPressTypeEnum unit, float value)
        {
            // Each row is one standard atmosphere in its unit. The configured unit is first mapped
            // to a pressure unit, then converted, and must land within 10 Pa of 101325.
            Assert.InRange(UnitConverter.ConvertValue(value, ConfUtils.GetPressUnitEnumFromConfPressType(unit), PressureUnitEnum.Pascal), 101315, 101335);
        }

        [Fact]
        public void SerialNumbersWithTheSameBytesAreEqual()
        {
            var a = new FourBytesType(new byte[] { 0, 0, 0x47, 0x11 });
            var b = new FourBytesType(new byte[] { 0, 0, 0x47, 0x11 });
            // Equality and hash codes follow the four bytes, not the instance.
            Assert.True(a == b && a.GetHashCode() == b.GetHashCode());
            // A different last byte makes them unequal, and == handles null on either side without
            // throwing.
            Assert.True(a != new FourBytesType(new byte[] { 0, 0, 0x47, 0x12 }) && a != null && (FourBytesType)null == null);
        }

        private static TempUnitAndCompQuantitySettings Settings(TemperatureUnitEnum unit, params ComputedQuantitiesEnum[] quantities)
        {
            return new TempUnitAndCompQuantitySettings(unit, quantities.ToList());
        }

        [Fact]
        public void SpecialSettingsAreEqualByUnitAndSetOfQuantities()
        {
            var a = Settings(TemperatureUnitEnum.Celsius, ComputedQuantitiesEnum.DewPoint, ComputedQuantitiesEnum.MixRatio);
            var b = Settings(TemperatureUnitEnum.CELSIUS, ComputedQuantitiesEnum.MixingRatio, ComputedQuantitiesEnum.DewPoint);
            // These are equal despite the other spelling of Celsius, the other name for the mixing
            // ratio and the reversed order, so the quantities compare as a set.
            Assert.True(a.Equals(b) && a.GetHashCode() == b.GetHashCode());
            // A different unit or a smaller set of quantities breaks equality.
            Assert.False(a.Equals(Settings(TemperatureUnitEnum.Fahrenheit, ComputedQuantitiesEnum.DewPoint, ComputedQuantitiesEnum.MixRatio)));
            Assert.False(a.Equals(Settings(TemperatureUnitEnum.Celsius, ComputedQuantitiesEnum.DewPoint)));
        }

        [Theory]
        [InlineData(21.456f, FloatStateEnum.OK, 2, "21.46")]
        [InlineData(21.456f, FloatStateEnum.OK, 0, "21")]
        [InlineData(3f, FloatStateEnum.Error, 2, "Err 3")]
        public void ValueShowsWithItsDecimalsOrAsErrorCode(float value, FloatStateEnum state, int decimals, string expected)
        {
            // An OK value is rounded to the format's decimals (21.456 gives 21.46 or 21), while an
            // error shows as Err and its code whatever the decimals.
            Assert.Equal(expected, new FloatAndStateCommon(value, state).ToString(Numerics.GetDecimalsAsString(decimals), CultureInfo.InvariantCulture));
        }

        [Fact]
        public void DeviceClockRunsOnFromTheLastReading()
        {
            DateTime device = new DateTime(2020, 1, 1, 12, 0, 0), shown = DateTime.MinValue;
            // The timer learns that the device showed device when the PC clock read ten seconds
            // ago, so its first tick should show about device plus ten seconds.
            using (ManualResetEventSlim ticked = new ManualResetEventSlim())
            using (DeviceDateTimeTimer timer = new DeviceDateTimeTimer(device, DateTime.Now.AddSeconds(-10)))
            {
                timer.NewTimeEvent += (s, e) => { shown = e.Time; ticked.Set(); };
                timer.Start();
                // Waits up to three seconds for the first tick. The handler runs off the test
                // thread and hands the time over through shown.
                Assert.True(ticked.Wait(3000));
                Assert.InRange((shown - device).TotalSeconds, 10, 11);

                // A fresh reading one hour later, taken now, restarts the count from that device
                // time; the sleep lets the timer tick again before the check.
                timer.ActualizeLastTimeReaded(device.AddHours(1), DateTime.Now);
                Thread.Sleep(1200);
                Assert.InRange((shown - device.AddHours(1)).TotalSeconds, 0, 1.5);
            }
        }

        /// <summary>Record statistics: mean, deviation over the whole series, MKT with ΔH/R = 10000 K.</summary>
        [Fact]
        public void StatisticsGiveMeanPopulationDeviationAndMeanKineticTemperature()
        {
            // The values 2, 4, 4, 4, 5, 5, 7 and 9 have mean 40/8 = 5, and their squared
            // deviations sum to 32. 32/8 = 4 gives a deviation of 2, whereas dividing by 7 would
            // give about 2.14, so the deviation is taken over the whole series.
            var stats = new RunningStats();
            foreach (float v in new float[] { 2, 4, 4, 4, 5, 5, 7, 9 })
                stats.Push(v);
            // DeltaH 83.144 makes ΔH/R 10000 K. For 293.15 K and 303.15 K the exponents are
            // -34.112 and -32.987, and minus the log of their exponentials' mean is 33.399.
            // 10000/33.399 is about 299.41, above the plain mean of 298.15.
            var mkt = new RunningMKT { DeltaH = 83.144 };
            mkt.Push(293.15f);
            mkt.Push(303.15f);
            Assert.Equal(new[] { 5f, 2f }, new[] { stats.Mean, stats.StandardDeviation });
            Assert.InRange(mkt.Value, 299.40, 299.42);
        }
    }
}

/*
 * Drives the display's settings view models against their models and checks its graph helpers.
 * Applying settings writes refresh intervals and the graph range into the models, and closing
 * discards unapplied edits. A change event makes the custom settings list follow devices that are
 * added or removed. The interrupt tolerance follows the refresh interval, binary axis labels come
 * from the channel configuration, and min/max time marks are copied from one device model to
 * another. Every device comes from the Device helper, whose shared settings model is where the
 * view models write Refresh.
 */
using System;
using System.Linq;
using Melvitia.Configuration.Types;
using Melvitia.Configuration.Types.ULogger;
using Melvitia.Display.Models;
using Melvitia.Display.ViewModels;
using Melvitia.Turtle.ControlLibrary.Graphs;
using Melvitia.Types;
using Melvitia.Utils.ConvertUtils;
using Xunit;

namespace Melvitia.Tests
{
    /// <summary>
    /// The display's jobs whose code loads under Mono: its settings models and view models, the
    /// binary axis labels and the min/max time marks. DisplayController and the device view models need WPF.
    /// </summary>
    public class DisplayTests
    {
        /// <summary>Settings of one device as the host builds them, serial number in BCD (0x4711 is 4711).</summary>
        private static DeviceDisplaySettingsModel Device(uint bcdSerial, ushort refresh, DevType type)
        {
            // The serial goes in as big-endian bytes: on a little-endian machine GetBytes(0x4711)
            // is 11 47 00 00, reversed to 00 00 47 11.
            var configuration = new ConfigurationULogger { SerialNumber = new FourBytesType(BitConverter.GetBytes(bcdSerial).Reverse().ToArray()) };
            return new DeviceDisplaySettingsModel(new SharedDeviceDisplaySettingsModel(refresh), type, configuration, null);
        }

        [Fact]
        public void CommonSettingsApplyWritesTheModelAndCloseRestoresIt()
        {
            var device = Device(0x4711, 5, DevType.DTULogger);
            var settings = new CommonDisplaySettingsModel(device.SharedSettings, DevType.DTULogger, 300, device.Configuration);
            var vm = new SettingsViewModel(settings);
            int applied = 0, closed = 0;
            vm.ApplySettingsEvent += (s, e) => applied++;
            vm.CloseSettingsEvent += (s, e) => closed++;
            // The view model starts from the models: refresh 5 and graph range 300.
            Assert.Equal(new object[] { (ushort)5, 300 }, new object[] { vm.RefreshInterval, vm.GraphRange });

            vm.RefreshInterval = 60;
            vm.GraphRange = 3600;
            vm.ApplyChangesCommand.Execute(null);
            // Apply writes both edits into the models and raises the apply event once.
            Assert.Equal(new object[] { (ushort)60, 3600, 1 }, new object[] { device.SharedSettings.Refresh, settings.GraphRange, applied });

            vm.RefreshInterval = 1;
            vm.GraphRange = 60;
            vm.CloseDisplaySettingsCommand.Execute(null);
            // Close drops the unapplied edits, so the view model falls back to the last applied
            // values and raises the close event once.
            Assert.Equal(new object[] { (ushort)60, 3600, 1 }, new object[] { vm.RefreshInterval, vm.GraphRange, closed });
            Assert.Equal(new object[] { (ushort)60, 3600 }, new object[] { device.SharedSettings.Refresh, settings.GraphRange });
        }

        [Fact]
        public void CustomSettingsFollowTheDevicesAndApplyEachRefresh()
        {
            var mains = Device(0x11111111, 5, DevType.DTULogger);
            var battery = Device(0x22222222, 600, DevType.BATTERY);
            var settings = new CustomDisplaySettingsModel(300);
            settings.AddDeviceCustomDisplaySettingsModel(mains);
            // The view model is built while only the mains device is in the settings.
            var vm = new SettingsViewModel(settings);

            settings.AddDeviceCustomDisplaySettingsModel(battery);
            // The change event makes the view model rebuild its list, so the battery device added
            // afterwards shows up after mains.
            settings.InvokeChangeSettingsEvent();
            Assert.Equal(new[] { mains, battery }, vm.RefreshIntervals.Select(r => r.DeviceDisplaySettingsModel));
            // The shortest interval offered is 1 s for the mains device and 10 s for the battery
            // device.
            Assert.Equal(new ushort[] { 1, 10 }, vm.RefreshIntervals.Select(r => r.GetRefreshIntervals.Keys.Min()));
            // Lookup uses the serial read as decimal digits, so the device with 0x22222222 is
            // found by 22222222.
            Assert.Same(battery, settings.GetDeviceDisplaySettingsModel(22222222));

            vm.RefreshIntervals[0].RefreshInterval = 30;
            vm.RefreshIntervals[1].RefreshInterval = 1800;
            vm.ApplyChangesCommand.Execute(null);
            // One apply writes each device's own interval into that device's shared settings.
            Assert.Equal(new ushort[] { 30, 1800 }, new[] { mains.SharedSettings.Refresh, battery.SharedSettings.Refresh });

            settings.RemoveDeviceCustomDisplaySettingsModel(mains);
            settings.InvokeChangeSettingsEvent();
            vm.RefreshIntervals[0].RefreshInterval = 60;
            vm.CloseDisplaySettingsCommand.Execute(null);
            Assert.Equal(battery, vm.RefreshIntervals.Single().DeviceDisplaySettingsModel);
            // After mains is removed only the battery row remains, and Close restores its edited
            // 60 to the applied 1800.
            Assert.Equal(new ushort[] { 1800, 1800 }, new[] { vm.RefreshIntervals[0].RefreshInterval, battery.SharedSettings.Refresh });
        }

        /// <summary>A channel is shown as interrupted once its value is older than this many seconds.</summary>
        [Theory]
        [InlineData(1, 2)]
        [InlineData(5, 10)]
        [InlineData(10, 20)]
        public void InterruptToleranceGrowsWithTheRefreshInterval(ushort refresh, int tolerance)
        {
            // In each row the tolerance is twice the refresh interval.
            Assert.Equal(tolerance, new SharedDeviceDisplaySettingsModel(refresh).RefreshWithTolerance);
        }

        /// <summary>
        /// A binary line's axis labels, as the graphs take them from the configuration: state 1 is the
        /// "on" text, and each line of the all-in-one graph keeps its own two places when another goes.
        /// </summary>
        [Fact]
        public void BinaryLinesAreLabelledWithTheirOwnStates()
        {
            var configuration = new ConfigurationULogger();
            configuration.Channels.Add(new ChannelULogger(configuration) { Number = 1, Type = ChannelTypeEnum.Binary, BinarDescriptionOn = "Open", BinarDescriptionOff = "Closed" });
            configuration.Channels.Add(new ChannelULogger(configuration) { Number = 2, Type = ChannelTypeEnum.Binary, BinarDescriptionOn = "Run", BinarDescriptionOff = "Stop" });
            var axis = new BinarLabelProvider();
            foreach (int number in new[] { 1, 2 })
            {
                string stateTrue, stateFalse;
                // The configuration yields the on and off texts of each binary channel, found by
                // its number.
                Assert.True(configuration.GetChannelBinaryDescription(number, out stateTrue, out stateFalse));
                axis.AddBinarStates(stateTrue, stateFalse);
            }
            // Each added line takes two rows of the axis, off then on: line one at 0 and 1, line
            // two at 2 and 3. Any row beyond them has an empty label.
            Assert.Equal(new[] { "Closed", "Open", "Stop", "Run", "" }, new[] { 0, 1, 2, 3, 4 }.Select(y => axis.FormatLabel((double)y)));

            axis.RemoveBinarStates(0);
            // Removing the line at index 0 leaves the second line's texts at rows 0 and 1, with
            // nothing above.
            Assert.Equal(new[] { "Stop", "Run", "" }, new[] { 0, 1, 2 }.Select(y => axis.FormatLabel((double)y)));
        }

        [Fact]
        public void MinMaxTimeMarksOfABlockReachEveryChannelOfTheDevice()
        {
            // 320-byte block: reset, min and max times of channels 1-16, 4 bytes each, one 64-byte row per kind.
            byte[] data = new byte[320];
            // The last byte of each 4-byte slot is its slot number plus one. Slots 0-15, 16-31 and
            // 32-47 make the reset, min and max rows at offsets 0, 64 and 128.
            for (int i = 0; i < 48; i++)
                data[i * 4 + 3] = (byte)(i + 1);
            // Built with 17, the model holds marks for channels 1 to 16, as the one built with 9
            // below holds 1 to 8.
            var block = new MinMaxTimeMarksDeviceModel(17);
            for (int i = 0; i < 16; i++)
                block.UpdateMinMaxMarksValueChannel(i + 1, DateTimeUtils.BytesToDateTime(data, i * 4),
                    DateTimeUtils.BytesToDateTime(data, i * 4 + 64), DateTimeUtils.BytesToDateTime(data, i * 4 + 128));

            var multilogger = new MinMaxTimeMarksDeviceModel(17);
            Assert.False(multilogger.GetMinMaxTimeMarksChannel(16).IsActual);
            // A fresh model has no current marks; copying from the block model makes every
            // channel's marks current.
            multilogger.UpdateMinMaxMarksValue(block);
            DateTime start = new DateTime(2000, 1, 1);
            var last = multilogger.GetMinMaxTimeMarksChannel(16);
            // Channel 16 reads slot 15 of each row, whose bytes give 16, 32 and 48 seconds after
            // start.
            Assert.Equal(new[] { start.AddSeconds(16), start.AddSeconds(32), start.AddSeconds(48) }, new[] { last.ClearTime, last.MinTime, last.MaxTime });
            Assert.True(multilogger.ChannelMinMaxTimeMarks.All(m => m.IsActual));

            // Only channel 16 stops being current, and last sees the change because it is the
            // object the model holds.
            multilogger.SetNotActualValuesChannel(16);
            Assert.Equal(15, multilogger.ChannelMinMaxTimeMarks.Count(m => m.IsActual));
            Assert.False(last.IsActual);

            // The ULogger keeps marks of its channels 1 to 8.
            Assert.Equal(Enumerable.Range(1, 8), new MinMaxTimeMarksDeviceModel(9).ChannelMinMaxTimeMarks.Select(m => m.ChannelNumber));
        }
    }
}

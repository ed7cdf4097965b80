/*
 * Display example: does the host's part for Melvitia.Display. It opens a window showing
 * DisplayController.View for three simulated loggers, one of each kind (ULogger, RSLogger,
 * Multilogger), and once a second builds each logger's current-data frame from drifting values and
 * hands it to NewDisplayData. It also does what the display asks of the host: it sends the
 * Multilogger's min/max time marks when asked, and erases min/max, mutes the acoustic alarm and
 * deactivates the memory alarm of its simulated loggers. WPF: it builds here, it runs on Windows.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using System.Windows.Threading;
using Melvitia.CommService.Common;
using Melvitia.Configuration.Types;
using Melvitia.Configuration.Types.DeviceTypes;
using Melvitia.Configuration.Types.Multilogger;
using Melvitia.Configuration.Types.RSLogger;
using Melvitia.Configuration.Types.ULogger;
using Melvitia.Display;
using Melvitia.Display.Models;
using Melvitia.Types;
using Melvitia.Types.CurrentMeasuredData.Multilogger;
using Melvitia.Utils.ConvertUtils;

namespace DisplayExample
{
    /// <summary>
    /// One channel of a simulated logger: its last value and the min/max the logger keeps, with their times.
    /// </summary>
    public class SimulatedChannel
    {
        #region Variables

        private float value;

        private float min;

        private float max;

        private DateTime minTime;

        private DateTime maxTime;

        private DateTime clearTime;

        #endregion Variables

        #region Constructors

        /// <summary>
        /// Creates the channel with its min/max erased now.
        /// </summary>
        public SimulatedChannel()
        {
            Erase(DateTime.Now);
        }

        #endregion Constructors

        #region Properties

        /// <summary>Gets the last value.</summary>
        public FloatAndState Value
        {
            get { return new FloatAndStateCommon(value, FloatStateEnum.OK); }
        }

        /// <summary>Gets the minimum (1e8, "not set", until a value comes).</summary>
        public FloatAndState Min
        {
            get { return new FloatAndStateCommon(min, FloatStateEnum.OK); }
        }

        /// <summary>Gets the maximum (-1e8, "not set", until a value comes).</summary>
        public FloatAndState Max
        {
            get { return new FloatAndStateCommon(max, FloatStateEnum.OK); }
        }

        /// <summary>Gets the device time of the minimum.</summary>
        public byte[] MinTime
        {
            get { return ToDeviceTime(minTime); }
        }

        /// <summary>Gets the device time of the maximum.</summary>
        public byte[] MaxTime
        {
            get { return ToDeviceTime(maxTime); }
        }

        /// <summary>Gets the device time of the last erasing.</summary>
        public byte[] ClearTime
        {
            get { return ToDeviceTime(clearTime); }
        }

        #endregion Properties

        #region Public methods

        /// <summary>
        /// Takes a new value.
        /// </summary>
        public void Sample(float newValue, DateTime now)
        {
            value = newValue;
            if (newValue < min)
            {
                min = newValue;
                minTime = now;
            }
            if (newValue > max)
            {
                max = newValue;
                maxTime = now;
            }
        }

        /// <summary>
        /// Erases the min/max.
        /// </summary>
        public void Erase(DateTime now)
        {
            min = 1e8f;
            max = -1e8f;
            minTime = now;
            maxTime = now;
            clearTime = now;
        }

        /// <summary>
        /// A time as the loggers send it: seconds since 2000-01-01, most significant byte first.
        /// </summary>
        public static byte[] ToDeviceTime(DateTime time)
        {
            uint seconds = (uint)(time - new DateTime(2000, 1, 1)).TotalSeconds;
            return new byte[] { (byte)(seconds >> 24), (byte)(seconds >> 16), (byte)(seconds >> 8), (byte)seconds };
        }

        #endregion Public methods
    }

    /// <summary>
    /// The host: creates the display in a window and feeds it with the simulated loggers' frames.
    /// </summary>
    public static class Program
    {
        #region Variables

        private static readonly SimulatedChannel[] uLoggerChannels = NewChannels(8);

        private static readonly SimulatedChannel[] rsLoggerChannels = NewChannels(6);

        private static readonly SimulatedChannel[] multiloggerChannels = NewChannels(16);

        private static ConfigurationULogger uLogger;

        private static ConfigurationRSLogger rsLogger;

        private static ConfigurationMultiLogger multilogger;

        private static DisplayController display;

        private static int tick;

        private static bool isMuted;

        private static bool isMemoryAlarmDeactivated;

        #endregion Variables

        #region Public methods

        /// <summary>
        /// Opens the window and feeds the display once a second until the window closes.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            uLogger = new ConfigurationULogger { SerialNumber = SerialNumber(0x11), DeviceDescription = "ULogger in the lab", ConfNumber = 1, AcousticAlarm = true, MemoryAlarm = true };
            uLogger.Channels.Add(new ChannelULogger(uLogger) { Number = 1, Description = "Temperature", PhysicalUnit = "°C", Decimals = 1, Type = ChannelTypeEnum.Temperature });
            uLogger.Channels.Add(new ChannelULogger(uLogger) { Number = 2, Description = "Humidity", PhysicalUnit = "%", Decimals = 1, Type = ChannelTypeEnum.RelativeHumidity });

            rsLogger = new ConfigurationRSLogger { SerialNumber = SerialNumber(0x22), DeviceDescription = "RSLogger in the store", ConfNumber = 1, Kind = DeviceTypeEnum.RSLOGGER };
            ChannelRSLogger probe = new ChannelRSLogger(rsLogger) { Number = 1, Description = "Pt1000 probe", PhysicalUnit = "°C", Decimals = 1, InputType = InputTypeEnum.PtT, Calibration_K = 0.1 };
            probe.Alarm.Enabled = true;
            probe.Alarm.LimitBottom = 15;
            probe.Alarm.LimitUpper = 25;
            rsLogger.Channels.Add(probe);
            rsLogger.Channels.Add(new ChannelRSLogger(rsLogger) { Number = 2, Description = "Current loop", PhysicalUnit = "mA", Decimals = 2, InputType = InputTypeEnum.TxLn4_20Ma, Calibration_K = 0.001 });

            multilogger = new ConfigurationMultiLogger { SerialNumber = SerialNumber(0x33), DeviceDescription = "Multilogger in the hall", ConfNumber = 1, AcousticAlarm = true, MemoryAlarm = true };
            multilogger.Inputs.Add(new DeviceInput { Number = 0, Description = "Probe A", Probe = new ByteType(1) });
            multilogger.Channels.Add(new ChannelMultilogger { Number = 1, Description = "Temperature", PhysicalUnit = "°C", Decimals = 1, Input = 0, Type = new ByteType(1) });
            multilogger.Channels.Add(new ChannelMultilogger { Number = 2, Description = "Pressure", PhysicalUnit = "hPa", Decimals = 1, Input = 0, Type = new ByteType(2) });

            // One display of the three loggers, refreshed every second, graphs over 10 minutes
            SharedDeviceDisplaySettingsModel refresh = new SharedDeviceDisplaySettingsModel(1);
            CustomDisplaySettingsModel settings = new CustomDisplaySettingsModel(600) { Name = "Example" };
            settings.AddDeviceCustomDisplaySettingsModel(new DeviceDisplaySettingsModel(refresh, DevType.DTULogger, uLogger, ChannelNumbers(13)));
            settings.AddDeviceCustomDisplaySettingsModel(new DeviceDisplaySettingsModel(refresh, DevType.DTRSLogger, rsLogger, ChannelNumbers(10)));
            settings.AddDeviceCustomDisplaySettingsModel(new DeviceDisplaySettingsModel(refresh, DevType.DTMultiLogger, multilogger, ChannelNumbers(16)));

            Window window = new Window { Title = "Display example", Width = 1000, Height = 700 };
            display = new DisplayController(window.Dispatcher, settings, new Melvitia.VisionDataModel.VisionDataModel());
            // The ULogger's absolute humidity is computed from its temperature and humidity (channel 9)
            display.SetSpecialSettings(DevType.DTULogger, new TempUnitAndCompQuantitySettings(TemperatureUnitEnum.Celsius, new List<ComputedQuantitiesEnum> { ComputedQuantitiesEnum.AbsoluteHumidity }));
            display.EraseMinMaxValuesDelegate = EraseMinMaxValues;
            display.MuteDelegate = (sender, e) => { isMuted = true; };
            display.DeactivateMemoryAlarmDelegate = (sender, e) => { isMemoryAlarmDeactivated = true; };
            display.RefreshMinMaxTimeMarkDelegate = (sender, e) =>
            {
                window.Dispatcher.BeginInvoke(new Action(() => display.NewMinMaxTimeMarks(e.DeviceSerialNumber, MinMaxTimeMarks(multiloggerChannels))));
            };
            display.LogMessageEvent += (sender, e) => Trace.WriteLine(e.LogType + ": " + e.Message);
            window.Content = display.View;

            DispatcherTimer timer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(1) };
            timer.Tick += (sender, e) => SendFrames();
            window.Closed += (sender, e) =>
            {
                timer.Stop();
                display.Dispose();
            };
            timer.Start();
            new Application().Run(window);
        }

        #endregion Public methods

        #region Private methods

        /// <summary>
        /// Builds one frame a logger from the next values and hands it to the display.
        /// </summary>
        private static void SendFrames()
        {
            DateTime now = DateTime.Now;
            tick++;
            float temperature = (float)(21 + (5 * Math.Sin(tick / 30.0)));
            float humidity = (float)(50 + (10 * Math.Sin(tick / 45.0)));
            bool isAlarm = temperature > 25;
            if (!isAlarm)
            {
                isMuted = false;
            }
            byte memory = (byte)Math.Min(100, 90 + (tick / 10));
            // State word: logging, acoustic alarm (ULogger bit 4, Multilogger bit 15), memory over 95 % (bit 13)
            ushort state = 1 << 7;
            if (memory > 95 && !isMemoryAlarmDeactivated)
            {
                state |= 1 << 13;
            }
            bool isSounding = isAlarm && !isMuted;

            uLoggerChannels[0].Sample(temperature, now);
            uLoggerChannels[1].Sample(humidity, now);
            display.NewDisplayData(uLogger, new ULoggerReadCurrentMeasuredDataResponseData(
                Values(uLoggerChannels), Mins(uLoggerChannels), Maxs(uLoggerChannels), (byte)(isAlarm ? 1 : 0), 0,
                SimulatedChannel.ToDeviceTime(now), (ushort)(isSounding ? state | (1 << 4) : state), 80, memory,
                Array.ConvertAll(uLoggerChannels, ch => ch.ClearTime), Array.ConvertAll(uLoggerChannels, ch => ch.MinTime),
                Array.ConvertAll(uLoggerChannels, ch => ch.MaxTime)), now);

            // RSLogger: raw ADC, two bytes a channel; Pt1000 resistance in tenths of an ohm, current in µA
            float probeTemperature = temperature + 1;
            float current = 4 + (16 * humidity / 100);
            rsLoggerChannels[0].Sample(probeTemperature, now);
            rsLoggerChannels[1].Sample(current, now);
            ushort resistance = (ushort)Math.Round(10000 * (1 + (3.9083e-3 * probeTemperature) - (5.775e-7 * probeTemperature * probeTemperature)));
            ushort microAmperes = (ushort)Math.Round(current * 1000);
            byte[] adc = { (byte)(resistance >> 8), (byte)resistance, (byte)(microAmperes >> 8), (byte)microAmperes, 0, 0, 0, 0 };
            display.NewDisplayData(rsLogger, new RSLoggerReadCurrentMeasuredDataResponseData(adc, Mins(rsLoggerChannels), Maxs(rsLoggerChannels)), now);

            multiloggerChannels[0].Sample(temperature - 2, now);
            multiloggerChannels[1].Sample((float)(1013 + (5 * Math.Sin(tick / 60.0))), now);
            display.NewDisplayData(multilogger, new MultiloggerReadCurrentMeasuredDataResponseData(new MultiloggerCurrentMeasuredData(
                Values(multiloggerChannels), Mins(multiloggerChannels), Maxs(multiloggerChannels), (ushort)(temperature - 2 > 25 ? 1 : 0), 0,
                SimulatedChannel.ToDeviceTime(now), (ushort)(isSounding ? state | (1 << 15) : state), memory)), now);
        }

        /// <summary>
        /// Erases the min/max of the channels the display names (bit 0 is channel 1).
        /// </summary>
        private static void EraseMinMaxValues(object sender, EraseMinMaxValuesEventArgs e)
        {
            SimulatedChannel[] channels = multiloggerChannels;
            if (e.DeviceSerialNumber == uLogger.SerialNumber.ToBCDInt())
            {
                channels = uLoggerChannels;
            }
            else if (e.DeviceSerialNumber == rsLogger.SerialNumber.ToBCDInt())
            {
                channels = rsLoggerChannels;
            }
            for (int i = 0; i < Math.Min(channels.Length, e.ChannelsNumber.Length); i++)
            {
                if (e.ChannelsNumber[i])
                {
                    channels[i].Erase(DateTime.Now);
                }
            }
        }

        /// <summary>
        /// Time marks of 16 channels as a Multilogger sends them (192 bytes): erasing, maximum and minimum times.
        /// </summary>
        private static byte[] MinMaxTimeMarks(SimulatedChannel[] channels)
        {
            byte[] data = new byte[192];
            for (int i = 0; i < 16; i++)
            {
                Array.Copy(channels[i].ClearTime, 0, data, i * 4, 4);
                Array.Copy(channels[i].MaxTime, 0, data, 64 + (i * 4), 4);
                Array.Copy(channels[i].MinTime, 0, data, 128 + (i * 4), 4);
            }
            return data;
        }

        private static FloatAndState[] Values(SimulatedChannel[] channels)
        {
            return Array.ConvertAll(channels, ch => ch.Value);
        }

        private static FloatAndState[] Mins(SimulatedChannel[] channels)
        {
            return Array.ConvertAll(channels, ch => ch.Min);
        }

        private static FloatAndState[] Maxs(SimulatedChannel[] channels)
        {
            return Array.ConvertAll(channels, ch => ch.Max);
        }

        private static SimulatedChannel[] NewChannels(int count)
        {
            SimulatedChannel[] channels = new SimulatedChannel[count];
            for (int i = 0; i < count; i++)
            {
                channels[i] = new SimulatedChannel();
            }
            return channels;
        }

        private static List<byte> ChannelNumbers(byte count)
        {
            List<byte> numbers = new List<byte>();
            for (byte number = 1; number <= count; number++)
            {
                numbers.Add(number);
            }
            return numbers;
        }

        /// <summary>
        /// Serial number 0000xxxx with the last two BCD bytes the same, e.g. 0x11 gives 00001111.
        /// </summary>
        private static FourBytesType SerialNumber(byte bcd)
        {
            return new FourBytesType(new byte[] { 0, 0, bcd, bcd });
        }

        #endregion Private methods
    }
}

/*
 * Turns one RSLogger channel's raw sample into a displayed value, an alarm flag and min/max
 * values. ComputeChannelValue runs once per sample. It cuts this channel's bytes out of the ADC
 * block, applies calibration and then a conversion chosen by InputType. Derived quantities are
 * built from other channels' latest values. Each request raises NeedDataFromChannelByNumberEvent
 * and then reads NeededDataFromChannelByNumber, so the handler must fill that property before the
 * raise returns. DependentShowValues then copies the stored results into display fields. A failed
 * value is an EXCEPTION state whose Value holds a numeric code, which is looked up in
 * RSLoggerChannelErrorCodes.DEV_ERR_CODE.
 */
using System;
using System.Linq;
using System.Windows.Threading;

using Melvitia.Display.Models;
using Melvitia.Display.ViewModels.Graphs;
using Melvitia.Configuration.Types;
using Melvitia.VisionDataModel;
using Melvitia.CommService.Common;
using Melvitia.Types;
using Melvitia.CommService.Common.OperationThreads;
using Melvitia.Configuration.Types.RSLogger;
using Melvitia.Quantities;
using Melvitia.Utils.ConvertUtils;
using Melvitia.CommService.Common.OperationThreads.RSLogger;
using Melvitia.Utils;
using Melvitia.Display.Resources;
using Melvitia.Types.ErrorCodes;

namespace Melvitia.Display.ViewModels.RSLogger
{
    /// <summary>
    /// ViewModel for one channel of RSLogger, 
    /// </summary>
    public class RSLoggerChannelViewModel : ChannelViewModel
    {

        // type of event for obtaining given channel data from model
        public event EventHandler<NeedDataFromChannelByNumberEventArg> NeedDataFromChannelByNumberEvent;

        // obtained other channel by number
        internal Melvitia.CommService.Common.OperationThreads.ChannelCurrentMeasuredDataDecoded NeededDataFromChannelByNumber { get; set; }

        /// <summary>
        /// Live device data for this view model comes from the RSLogger part of the shared vision
        /// data.
        /// </summary>
        public override Melvitia.VisionDataModel.CommonData VisionDeviceData
        {
            get
            {
                return DisplayModel.VisionData.RSLoggerData;
            }
        }

        public override IChannel ChannelConfiguration
        {
            // Looks up, on every access, the channel in the current RSLogger configuration whose
            // Number matches firstChannelConf.Number. When there is no RSLogger configuration or
            // no such channel, it falls back to the base configuration.
            get
            {
                if (RSLoggerConfiguration != null)
                {
                    IChannel configChannel = (from ch in RSLoggerConfiguration.Channels where ch.Number == firstChannelConf.Number select ch).FirstOrDefault();
                    if (configChannel != null)
                    {
                        return configChannel;
                    }
                }
                return base.ChannelConfiguration;
            }
        }

        /// <summary>
        /// Cast with as, so this is null when ChannelConfiguration is not a ChannelRSLogger.
        /// </summary>
        internal ChannelRSLogger RSLoggerChannelConfiguration
        {
            get { return ChannelConfiguration as ChannelRSLogger; }
        }

        internal ConfigurationRSLogger RSLoggerConfiguration
        {
            get { return DeviceSettings.Configuration as ConfigurationRSLogger; }
        }

        internal RSLoggerChannelCurrentMeasuredDataDecoded RSLoggerChannelCurrentMeasuredData
        {
            get { return ChannelCurrentMeasuredData as RSLoggerChannelCurrentMeasuredDataDecoded; }
        }

        /// <summary>
        /// Raw 16-bit reading that userConversion16bValue and conversionRH turn into error code 3
        /// instead of a value.
        /// </summary>
        public const ushort ADC_OUT_OF_RANGE_16B = 0xFFDF;
        /// <summary>
        /// The 32-bit sentinel is the 16-bit one repeated in both halves: 0xFFDF * 65536 + 0xFFDF =
        /// 0xFFDFFFDF, which userConversion32bValue maps to error code 4.
        /// </summary>
        public const long ADC_OUT_OF_RANGE_32B = 0xFFDFFFDF;


        // false for counters and for devices without min max values
        public override bool HasMinMaxValues
        {
            // Counter channels are checked first, then the device kind; only when neither applies
            // does the base class decide.
            get
            {
                if (RSLoggerChannelConfiguration.IsCounter)
                {
                    return false;
                }
                if (RSLoggerConfiguration.Kind == DeviceTypeEnum.RSLOGGER_CO2_HF)  // for this device type there is no min max and reset min max is not implemented 
                {
                    return false;
                }
                return base.HasMinMaxValues;
            }
        }

        public override string GrafLineDescription
        {
            // The result is the channel description alone, or "<device description> <channel
            // description>" on a custom display.
            get
            {
                String description = "";

                // if we are running in combo mode, add a description of device
                if ((DisplayModel.IsCustomDisplay))
                {
                    description += RSLoggerConfiguration.DeviceDescription + " ";
                }
                description += RSLoggerChannelConfiguration.Description;
                return description;
            }
        }

        /// <summary>
        /// Previous counter reading kept between samples by computeDIFCounter; it is null until the
        /// first good reading.
        /// </summary>
        FloatAndState lastCounterValue = null;//RLogger2

        public RSLoggerChannelViewModel(Dispatcher aMainDispatcher, DisplayModel aDisplayModel,
            GraphViewModel aGraphViewModel, DeviceDisplaySettingsModel aDeviceSettings, IChannel channelData,
            ChannelCurrentMeasuredDataDecoded aChannelCurrentMeasuredData, MinMaxTimeMarksChannelModel aMinMaxTimeMarks)
            : base(aMainDispatcher, aDisplayModel, aGraphViewModel, aDeviceSettings, channelData, aChannelCurrentMeasuredData,
                aMinMaxTimeMarks)
        {
            // This class drives only the first alarm; SetIsAlarm builds the overall alarm from
            // IsAlarm1 alone.
            IsAlarm2 = false;
        }


        internal override void SetChannelType()
        {
            // A channel is analog exactly when it is not binary, so the two flags never agree.
            IsBinar = RSLoggerChannelConfiguration.IsBinar;
            IsAnalog = !IsBinar;
        }

        internal override void SetBinaryStatesDesc()
        {
            BinaryStateFalseDesc = RSLoggerChannelConfiguration.BinarStateOffDescription;
            BinaryStateTrueDesc = RSLoggerChannelConfiguration.BinarStateOnDescription;
        }

        // compute new value stored in channelModel every sample time
        internal void ComputeChannelValue(RSLoggerReadCurrentMeasuredDataResponseData rsloggerCurrentMeasuredData, DateTime valuePCTime)
        {
            // The caller's PC time is stored first; ValueTime is set separately at the end to the
            // moment computation finished.
            RSLoggerChannelCurrentMeasuredData.ValuePCTime = valuePCTime;

            // Both start as EXCEPTION with code 2. A case that never replaces computedValue, or a
            // channel numbered 5 or more that needs adcValue, ends with code 2.
            FloatAndState computedValue = new FloatAndStateCommon(2, FloatStateEnum.EXCEPTION);
            FloatAndState adcValue = new FloatAndStateCommon(2, FloatStateEnum.EXCEPTION);
            if (RSLoggerChannelConfiguration.Number < 5)  // do only for 4 RTD and 4x 4.20mA
            {
                // RH and the 0-1 mA case below read the ADC block themselves, so this
                // channel-number limit does not apply to them.
                adcValue = userConversion16bValue(rsloggerCurrentMeasuredData.Adc);
            }

            switch (RSLoggerChannelConfiguration.InputType)
            {
                case InputTypeEnum.NiT:

                    computedValue = computeNiT(adcValue);
                    break;

                case InputTypeEnum.PtT:

                    computedValue = computePtT(adcValue);
                    break;

                case InputTypeEnum.RH:

                    computedValue = computeRH(conversionRH(rsloggerCurrentMeasuredData.Adc));
                    break;

                case InputTypeEnum.DIGITAL:

                    // A converted value of exactly 0 shows the off text and any other value shows
                    // the on text. The number itself is still stored as the actual value.
                    if (adcValue.Value == 0)
                    {
                        ActualValue = RSLoggerChannelConfiguration.BinarStateOffDescription;
                    }
                    else
                    {
                        ActualValue = RSLoggerChannelConfiguration.BinarStateOnDescription;
                    }
                    computedValue = adcValue;
                    break;

                case InputTypeEnum.TxIn4_20Ma:
                case InputTypeEnum.TxLn4_20Ma:

                    computedValue = adcValue;
                    break;

                case InputTypeEnum.TxLn0_1Ma:

                    // The 32-bit conversion takes two consecutive 16-bit slots, starting at this
                    // channel's slot.
                    computedValue = userConversion32bValue(rsloggerCurrentMeasuredData.Adc);
                    break;

                case InputTypeEnum.CNT_ENERGY:
                case InputTypeEnum.CNT_VOLUME:

                    // Both counter kinds yield the change since the previous sample, not the
                    // running total.
                    computedValue = computeDIFCounter();
                    break;
                case InputTypeEnum.COMP_DP:

                    computedValue = computeDP();
                    break;
                case InputTypeEnum.COMP_DIF:

                    computedValue = computeDIF();
                    break;

                case InputTypeEnum.COMP_ABS_HUM:
                case InputTypeEnum.COMP_SPEC_HUM:
                case InputTypeEnum.COMP_MIX_RAT:
                case InputTypeEnum.COMP_SPEC_ENTH:

                    computedValue = computeComputedValue(RSLoggerChannelConfiguration.InputType);
                    break;

                // The voltage types fall through to the default and always produce error code 14.
                case InputTypeEnum.TxIn_V:
                case InputTypeEnum.TxLn_V:

                default:

                    computedValue = new FloatAndStateCommon(14, FloatStateEnum.EXCEPTION);
                    break;
            }

            // Alarm limits are tested here, before CheckFahrenheit, so they apply to the value as
            // computed, in Celsius for temperatures. For example, with limits 10 and 30, a value
            // of 35 or 5 raises the alarm and 30 does not.
            if (computedValue.State == FloatStateEnum.CORRECT)
            {
                // reevaluate alarm limits
                if (RSLoggerChannelConfiguration.Alarm.Enabled)
                {
                    RSLoggerChannelCurrentMeasuredData.IsAlarm = computedValue.Value < RSLoggerChannelConfiguration.Alarm.LimitBottom || computedValue.Value > RSLoggerChannelConfiguration.Alarm.LimitUpper;
                }
                else
                {
                    RSLoggerChannelCurrentMeasuredData.IsAlarm = false;
                }
            }
            else
            {
                // A value that could not be computed counts as an alarm whenever the alarm is
                // enabled.
                RSLoggerChannelCurrentMeasuredData.IsAlarm = RSLoggerChannelConfiguration.Alarm.Enabled;
            }

            // compute temperature conversion to Fahrenheit
            computedValue = CheckFahrenheit(computedValue);
            // Actual is stored in the display unit. This is why the compute methods convert other
            // channels' Actual values back from Fahrenheit to Celsius before using them.
            ChannelCurrentMeasuredData.Actual = computedValue;

            // On RSLOGGER_MIX_RATIO devices, channel 3 replaces a good value below 10 with error
            // code 17. The test runs after the Fahrenheit conversion.
            if ((RSLoggerConfiguration.Kind == DeviceTypeEnum.RSLOGGER_MIX_RATIO) && (RSLoggerChannelConfiguration.Number == 3))
            {
                if ((computedValue.State == FloatStateEnum.CORRECT) && (computedValue.Value < 10))
                { ChannelCurrentMeasuredData.Actual = new FloatAndStateCommon(17, FloatStateEnum.EXCEPTION); }

            }

            // Channel numbers 1 to 6 map to the device's min/max slots and go through the same
            // Fahrenheit check. Any other number leaves Min and Max untouched.
            switch (RSLoggerChannelConfiguration.Number)  // transfer min max data
            {
                case 1:
                    ChannelCurrentMeasuredData.Min = CheckFahrenheit(rsloggerCurrentMeasuredData.Mins[RSLoggerChannelsEnum.Rtd1or5or2_1]);
                    ChannelCurrentMeasuredData.Max = CheckFahrenheit(rsloggerCurrentMeasuredData.Maxs[RSLoggerChannelsEnum.Rtd1or5or2_1]);
                    break;
                case 2:
                    ChannelCurrentMeasuredData.Min = CheckFahrenheit(rsloggerCurrentMeasuredData.Mins[RSLoggerChannelsEnum.Rtd2or6or2_2]);
                    ChannelCurrentMeasuredData.Max = CheckFahrenheit(rsloggerCurrentMeasuredData.Maxs[RSLoggerChannelsEnum.Rtd2or6or2_2]);
                    break;
                case 3:
                    ChannelCurrentMeasuredData.Min = CheckFahrenheit(rsloggerCurrentMeasuredData.Mins[RSLoggerChannelsEnum.Rtd3or7or2_4]);
                    ChannelCurrentMeasuredData.Max = CheckFahrenheit(rsloggerCurrentMeasuredData.Maxs[RSLoggerChannelsEnum.Rtd3or7or2_4]);
                    break;
                case 4:
                    ChannelCurrentMeasuredData.Min = CheckFahrenheit(rsloggerCurrentMeasuredData.Mins[RSLoggerChannelsEnum.Rtd4or8]);
                    ChannelCurrentMeasuredData.Max = CheckFahrenheit(rsloggerCurrentMeasuredData.Maxs[RSLoggerChannelsEnum.Rtd4or8]);
                    break;
                case 5:
                    ChannelCurrentMeasuredData.Min = CheckFahrenheit(rsloggerCurrentMeasuredData.Mins[RSLoggerChannelsEnum.AnlgIn_1or2]);
                    ChannelCurrentMeasuredData.Max = CheckFahrenheit(rsloggerCurrentMeasuredData.Maxs[RSLoggerChannelsEnum.AnlgIn_1or2]);
                    break;
                case 6:
                    ChannelCurrentMeasuredData.Min = CheckFahrenheit(rsloggerCurrentMeasuredData.Mins[RSLoggerChannelsEnum.AnlgIn_3or4]);
                    ChannelCurrentMeasuredData.Max = CheckFahrenheit(rsloggerCurrentMeasuredData.Maxs[RSLoggerChannelsEnum.AnlgIn_3or4]);
                    break;
            }
            ChannelCurrentMeasuredData.ValueTime = DateTime.Now;  // we create a new item
        }

        FloatAndState CheckFahrenheit(FloatAndState aValue)
        {
            // Only a CORRECT value on a temperature channel, with Fahrenheit selected, is
            // converted to a new object. In every other case the same instance is returned
            // unchanged.
            if ((aValue.State == FloatStateEnum.CORRECT) && (RSLoggerChannelConfiguration.HasTemperatureUnit) &&
                (DisplayModel.RSloggerTempUnitAndCompQuantitySettings.TemperatureUnit == TemperatureUnitEnum.FAHRENHEIT))
            {
                return new FloatAndStateCommon(UnitConverter.ConvertValue(aValue.Value, TemperatureUnitEnum.CELSIUS, TemperatureUnitEnum.FAHRENHEIT), FloatStateEnum.CORRECT);
            }
            else
            {
                return aValue;
            }
        }
        //RLogger2
        protected override void DependentShowValues()
        {
            // The base display update runs first; the lines below then override unit, alarm,
            // min/max and error text.
            base.DependentShowValues();

            if (RSLoggerChannelConfiguration.HasTemperatureUnit)
            {
                if (DisplayModel.RSloggerTempUnitAndCompQuantitySettings.TemperatureUnit == TemperatureUnitEnum.FAHRENHEIT)
                {
                    // This writes the unit into the shared channel configuration object, so every
                    // reader of PhysicalUnit sees the chosen temperature unit.
                    RSLoggerChannelConfiguration.PhysicalUnit = "°F";
                }
                else
                {
                    RSLoggerChannelConfiguration.PhysicalUnit = "°C";
                }
                // The graph's channel name is rebuilt so that it picks up the new unit.
                GraphVM.ChannelName = RSLoggerConfiguration.GetChannelDescriptionExt(RSLoggerChannelConfiguration.Number);
            }
            
            IsAlarm1 = RSLoggerChannelCurrentMeasuredData.IsAlarm;

            // Min Max is set to 1.0e+7f if is not set
            if ((ChannelCurrentMeasuredData.Min != null) && (ChannelCurrentMeasuredData.Min.Value > 1.0e+7f))
            {
                // Min is tested for a value above 1e7 and Max for one below -1e7. Either one shows
                // the not-set text instead of a number.
                MinValue = StrLocal.NotSetStr;
            }
            if ((ChannelCurrentMeasuredData.Max != null) && (ChannelCurrentMeasuredData.Max.Value < -1.0e+7f))
            {
                MaxValue = StrLocal.NotSetStr;
            }

            // actual value is error code
            if ((ChannelCurrentMeasuredData.Actual != null) && (ChannelCurrentMeasuredData.Actual.State == FloatStateEnum.EXCEPTION))
            {
                int errCode = 0;
                try
                {
                    // The code travels in Value as a float, so it is truncated to an int here. For
                    // example, an Actual of (3, EXCEPTION) gives key 3.
                    errCode = (int)ChannelCurrentMeasuredData.Actual.Value;
                }
                catch
                {
                }
                // Codes missing from the table leave ErrorDesc as it was.
                if (RSLoggerChannelErrorCodes.DEV_ERR_CODE.ContainsKey(errCode))
                {
                    ErrorDesc = RSLoggerChannelErrorCodes.DEV_ERR_CODE[errCode];
                }
            }
        }

        protected override void SetIsAlarm()
        {
            IsAlarm = IsAlarm1;
        }
        FloatAndState computeNiT(FloatAndState value)
        {
            // The value passed in is already calibrated by userConversion16bValue; the curve
            // itself lives in Calculations.
            return Calculations.CalcTemp_Ni(value);
        }
        FloatAndState computePtT(FloatAndState value)
        {
            return Calculations.CalcTemp_Pt1000(value);
        }
        FloatAndState computeRH(FloatAndState value)
        {
            // Asks for channel 1 as the dry-bulb temperature. If no handler is attached, the
            // property keeps whatever an earlier request left in it.
            if (NeedDataFromChannelByNumberEvent != null)
            {
                NeedDataFromChannelByNumberEvent(this, new NeedDataFromChannelByNumberEventArg(1));
            }
            FloatAndState drybulbTemp = NeededDataFromChannelByNumber.Actual;
            if ((drybulbTemp.State == FloatStateEnum.CORRECT) && (DisplayModel.RSloggerTempUnitAndCompQuantitySettings.TemperatureUnit == TemperatureUnitEnum.FAHRENHEIT))
            {
                // Channel 1's Actual was stored in the display unit, so it is brought back to
                // Celsius before the humidity calculation.
                drybulbTemp = new FloatAndStateCommon(UnitConverter.ConvertValue(drybulbTemp.Value, TemperatureUnitEnum.FAHRENHEIT, TemperatureUnitEnum.CELSIUS), FloatStateEnum.CORRECT);
            }
            return Calculations.CalcRelHum(value, drybulbTemp);
        }
        FloatAndState computeDIF()
        {
            // check whether CH2 is RH
            ChannelRSLogger channel2conf = (from ch in RSLoggerConfiguration.Channels where ch.Number == 2 select ch).FirstOrDefault();
            if (channel2conf == null)
            {
                return new FloatAndStateCommon(9, FloatStateEnum.EXCEPTION);
            }
            if (channel2conf.InputType == InputTypeEnum.RH) // diff coumted from one dry bulb
            {
                if (NeedDataFromChannelByNumberEvent != null)
                {
                    // In the RH layout the dry-bulb temperature comes from channel 3.
                    NeedDataFromChannelByNumberEvent(this, new NeedDataFromChannelByNumberEventArg(3));
                }
                if ((NeededDataFromChannelByNumber == null) || (NeededDataFromChannelByNumber.Actual.State != FloatStateEnum.CORRECT))
                {
                    return new FloatAndStateCommon(10, FloatStateEnum.EXCEPTION);
                }
                // The reading is copied before computeDP runs, because computeDP raises further
                // requests that overwrite NeededDataFromChannelByNumber.
                FloatAndState drybulbTemp = NeededDataFromChannelByNumber.Actual;
                FloatAndState dewpoint = computeDP();
                if (dewpoint.State != FloatStateEnum.CORRECT)
                {
                    return new FloatAndStateCommon(11, FloatStateEnum.EXCEPTION);
                }
                // computeDP returns Celsius from Celsius inputs, so only the dry-bulb value needs
                // converting back. For example, 77 °F becomes 25, and with a dew point of 15 the
                // result is 10.
                if (DisplayModel.RSloggerTempUnitAndCompQuantitySettings.TemperatureUnit == TemperatureUnitEnum.FAHRENHEIT)
                {
                    return new FloatAndStateCommon(UnitConverter.ConvertValue(drybulbTemp.Value, TemperatureUnitEnum.FAHRENHEIT, TemperatureUnitEnum.CELSIUS) - dewpoint.Value, FloatStateEnum.CORRECT);
                }
                return new FloatAndStateCommon(drybulbTemp.Value - dewpoint.Value, FloatStateEnum.CORRECT);
            }
            else // normal diff T1 - T2
            {
                // For the plain difference, channels 1 and 2 are read one after the other. Codes
                // 12 and 13 tell which read failed.
                if (NeedDataFromChannelByNumberEvent != null)
                {
                    NeedDataFromChannelByNumberEvent(this, new NeedDataFromChannelByNumberEventArg(1));
                }
                if ((NeededDataFromChannelByNumber == null) || (NeededDataFromChannelByNumber.Actual.State != FloatStateEnum.CORRECT))
                {
                    return new FloatAndStateCommon(12, FloatStateEnum.EXCEPTION);
                }
                FloatAndState t1 = NeededDataFromChannelByNumber.Actual;
                if (NeedDataFromChannelByNumberEvent != null)
                {
                    NeedDataFromChannelByNumberEvent(this, new NeedDataFromChannelByNumberEventArg(2));
                }
                if ((NeededDataFromChannelByNumber == null) || (NeededDataFromChannelByNumber.Actual.State != FloatStateEnum.CORRECT))
                {
                    return new FloatAndStateCommon(13, FloatStateEnum.EXCEPTION);
                }
                FloatAndState t2 = NeededDataFromChannelByNumber.Actual;
                // Both readings go back to Celsius first. For example, 77 °F and 68 °F become 25
                // and 20, so the result is 5, a Celsius difference.
                if (DisplayModel.RSloggerTempUnitAndCompQuantitySettings.TemperatureUnit == TemperatureUnitEnum.FAHRENHEIT)
                {
                    return new FloatAndStateCommon(UnitConverter.ConvertValue(t1.Value, TemperatureUnitEnum.FAHRENHEIT, TemperatureUnitEnum.CELSIUS) - UnitConverter.ConvertValue(t2.Value, TemperatureUnitEnum.FAHRENHEIT, TemperatureUnitEnum.CELSIUS), FloatStateEnum.CORRECT);
                }
                return new FloatAndStateCommon(t1.Value - t2.Value, FloatStateEnum.CORRECT);
            }
        }

        FloatAndState computeDIFCounter()
        {

            if (NeedDataFromChannelByNumberEvent != null)  // note that own channel is selected for local counter data
            {
                NeedDataFromChannelByNumberEvent(this, new NeedDataFromChannelByNumberEventArg(1));
            }
            // On a failed read the method returns before updating lastCounterValue. The next good
            // reading is then compared with the last good one.
            if ((NeededDataFromChannelByNumber == null) || (NeededDataFromChannelByNumber.Actual.State != FloatStateEnum.CORRECT))
            {
                return new FloatAndStateCommon(15, FloatStateEnum.EXCEPTION);
            }
            FloatAndState currentVal = NeededDataFromChannelByNumber.Actual;
            FloatAndState retVal;
            // The first good reading only primes lastCounterValue and returns code 16. For
            // example, readings of 1200 and then 1500 give code 16 first and 300 next.
            if ((lastCounterValue == null) || (lastCounterValue.State != FloatStateEnum.CORRECT))
            {
                retVal = new FloatAndStateCommon(16, FloatStateEnum.EXCEPTION);
            }
            else
            {
                retVal = new FloatAndStateCommon(currentVal.Value - lastCounterValue.Value, FloatStateEnum.CORRECT);
            }
            lastCounterValue = currentVal;
            return retVal;
        }

        FloatAndState computeDP()
        {
            // get T1
            if (NeedDataFromChannelByNumberEvent != null)
            {
                // Channel 1 supplies the dry-bulb temperature and channel 2 the relative humidity.
                // Each is read right after its own request, because the second request replaces
                // the first result.
                NeedDataFromChannelByNumberEvent(this, new NeedDataFromChannelByNumberEventArg(1));
            }
            FloatAndState drybulbTemp = NeededDataFromChannelByNumber.Actual;
            if ((drybulbTemp.State == FloatStateEnum.CORRECT) && (DisplayModel.RSloggerTempUnitAndCompQuantitySettings.TemperatureUnit == TemperatureUnitEnum.FAHRENHEIT))
            {
                drybulbTemp = new FloatAndStateCommon(UnitConverter.ConvertValue(drybulbTemp.Value, TemperatureUnitEnum.FAHRENHEIT, TemperatureUnitEnum.CELSIUS), FloatStateEnum.CORRECT);
            }
            if (NeedDataFromChannelByNumberEvent != null)
            {
                NeedDataFromChannelByNumberEvent(this, new NeedDataFromChannelByNumberEventArg(2));
            }
            // Unlike the other compute methods, this one does not check the states of its inputs.
            // Both go to the calculation exactly as read.
            FloatAndState relhum = NeededDataFromChannelByNumber.Actual;
            // The firmware threshold selecting the newer dew-point formula depends on IsRLogger:
            // {18, 2} when it is true, {18, 1} otherwise.
            if (RSLoggerConfiguration.IsRLogger)
            {
                if (RSLoggerConfiguration.FirmwareGreaterEqualsThen(new byte[] { 18, 2 }))
                {
                    return Calculations.CalcDewPoint_New(drybulbTemp, relhum);
                }
                return Calculations.CalcDewPoint_Old(drybulbTemp, relhum);
            }
            else
            {
                if (RSLoggerConfiguration.FirmwareGreaterEqualsThen(new byte[] { 18, 1 }))
                {
                    return Calculations.CalcDewPoint_New(drybulbTemp, relhum);
                }
                return Calculations.CalcDewPoint_Old(drybulbTemp, relhum);
            }
        }

        FloatAndState computeComputedValue(InputTypeEnum type)
        {
            // get T1
            if (NeedDataFromChannelByNumberEvent != null)
            {
                NeedDataFromChannelByNumberEvent(this, new NeedDataFromChannelByNumberEventArg(1));
            }
            // Channel 1 must be CORRECT, otherwise the result is code 7. Channel 2, held here as
            // altitude, must be CORRECT and not negative, otherwise the result is code 8.
            if ((NeededDataFromChannelByNumber == null) || (NeededDataFromChannelByNumber.Actual.State != FloatStateEnum.CORRECT))
            {
                return new FloatAndStateCommon(7, FloatStateEnum.EXCEPTION);
            }
            FloatAndState drybulbTemp = NeededDataFromChannelByNumber.Actual;
            if ((drybulbTemp.State == FloatStateEnum.CORRECT) && (DisplayModel.RSloggerTempUnitAndCompQuantitySettings.TemperatureUnit == TemperatureUnitEnum.FAHRENHEIT))
            {
                drybulbTemp = new FloatAndStateCommon(UnitConverter.ConvertValue(drybulbTemp.Value, TemperatureUnitEnum.FAHRENHEIT, TemperatureUnitEnum.CELSIUS), FloatStateEnum.CORRECT);
            }
            if (NeedDataFromChannelByNumberEvent != null)
            {
                NeedDataFromChannelByNumberEvent(this, new NeedDataFromChannelByNumberEventArg(2));
            }
            if ((NeededDataFromChannelByNumber == null) || (NeededDataFromChannelByNumber.Actual.State != FloatStateEnum.CORRECT) || (NeededDataFromChannelByNumber.Actual.Value < 0))
            {
                return new FloatAndStateCommon(8, FloatStateEnum.EXCEPTION);
            }
            FloatAndState altitude = NeededDataFromChannelByNumber.Actual;
            FloatAndState retVal = new FloatAndStateCommon();
            // Three of the four calculations also take the constant 101325; CalcAbsHum takes only
            // two inputs. Any other type returns the default FloatAndStateCommon, but
            // ComputeChannelValue only passes these four.
            switch (type)
            {
                case InputTypeEnum.COMP_SPEC_ENTH:
                    retVal = Calculations.CalcSpecEnth(drybulbTemp, altitude, 101325);
                    break;
                case InputTypeEnum.COMP_SPEC_HUM:
                    retVal = Calculations.CalcSpecHum(drybulbTemp, altitude, 101325);
                    break;
                case InputTypeEnum.COMP_MIX_RAT:
                    retVal = Calculations.CalcMixRatio(drybulbTemp, altitude, 101325);
                    break;
                case InputTypeEnum.COMP_ABS_HUM:
                    retVal = Calculations.CalcAbsHum(drybulbTemp, altitude);
                    break;
            }
            return retVal;
        }

        // Convert 16 bit ADC to user scale
        FloatAndState userConversion16bValue(byte[] adc)
        {
            // Each channel owns a two-byte slot at offset 2 * (Number - 1), and counters read
            // bytes 4 and 5. For example, channel 3 starts at offset 4.
            byte[] adcconv = new byte[2];   // ADC conversion

            if (RSLoggerChannelConfiguration.IsCounter)
            {
                Array.Copy(adc,4,adcconv,0,2);
            }
            else
            {
                Array.Copy(adc, 2 * (RSLoggerChannelConfiguration.Number - 1), adcconv, 0, 2);
            }
            // The pair arrives high byte first. Reversing it gives the order BitConverter.ToUInt16
            // reads on a little-endian machine. For example, 0x01, 0x2C becomes 300.
            Array.Reverse(adcconv);

            double value = BitConverter.ToUInt16(adcconv, 0);  // byte to int
            if (value == ADC_OUT_OF_RANGE_16B)
            {
                return new FloatAndStateCommon(3, FloatStateEnum.EXCEPTION);
            }

            // Device calibration is applied first, then user calibration. For example, raw 300
            // with K = 0.1, Q = -5 and a user pair of 1 and 0 gives 25.
            value = (value * RSLoggerChannelConfiguration.Calibration_K + RSLoggerChannelConfiguration.Calibration_Q)
                * RSLoggerChannelConfiguration.UserCalibration_K + RSLoggerChannelConfiguration.UserCalibration_Q;
            return new FloatAndStateCommon((float)value, FloatStateEnum.CORRECT);
        }

        FloatAndState conversionRH(byte[] adc)
        {
            byte[] adcconv = new byte[2];  // ADC

            // Uses the same per-channel slot as the 16-bit conversion but has no counter branch.
            Array.Copy(adc, 2 * (RSLoggerChannelConfiguration.Number - 1), adcconv, 0, 2);
            Array.Reverse(adcconv);
            double value = BitConverter.ToUInt16(adcconv, 0);  // byte to int
            // A zero reading is rejected together with the sentinel, since it would be a divisor
            // below.
            if ((value == ADC_OUT_OF_RANGE_16B) || (value == 0))
            {
                return new FloatAndStateCommon(3, FloatStateEnum.EXCEPTION);
            }
            else
            {
                // The calibration here is reciprocal, K / raw + Q, and no user calibration is
                // applied. For example, K = 1000, raw 200 and Q = 2 give 7.
                return new FloatAndStateCommon((float)(RSLoggerChannelConfiguration.Calibration_K / value + RSLoggerChannelConfiguration.Calibration_Q), FloatStateEnum.CORRECT);
            }
        }

        // convert 32 bits ADC to user scale
        FloatAndState userConversion32bValue(byte[] adc)
        {
            byte[] adclow = new byte[2];   // low byte
            byte[] adchigh = new byte[2];  // high byte

            if (RSLoggerChannelConfiguration.IsCounter)
            {
                Array.Copy(adc, 4, adclow, 0, 2);
                Array.Copy(adc, 6, adchigh, 0, 2);
            }
            else
            {
                // The low word sits in this channel's slot and the high word in the next one. A
                // counter reads bytes 4-5 as the low word and 6-7 as the high word.
                Array.Copy(adc, 2 * (RSLoggerChannelConfiguration.Number - 1), adclow, 0, 2);
                Array.Copy(adc, 2 + 2 * (RSLoggerChannelConfiguration.Number - 1), adchigh, 0, 2);
            }
            Array.Reverse(adclow);
            Array.Reverse(adchigh);
            double valueLo = BitConverter.ToUInt16(adclow, 0);  // byte to int
            // The two words are combined as high * 65536 + low. For example, a high word of 1 and
            // a low word of 2 give 65538.
            double value = BitConverter.ToUInt16(adchigh, 0) * 65536.0 + valueLo;
            if (value == ADC_OUT_OF_RANGE_32B)
            {
                return new FloatAndStateCommon(4, FloatStateEnum.EXCEPTION);
            }
            value = (value * RSLoggerChannelConfiguration.Calibration_K + RSLoggerChannelConfiguration.Calibration_Q)
                * RSLoggerChannelConfiguration.UserCalibration_K + RSLoggerChannelConfiguration.UserCalibration_Q;
            return new FloatAndStateCommon((float)value, FloatStateEnum.CORRECT);
        }
    }
}

/*
 * Specialises the channel view model for ULogger devices: it builds the graph line label, maps the
 * device's two alarm flags and error codes into the shared display properties, and offers a
 * command that requests erasing this channel's min/max values. ComputeComputedValues derives
 * humidity-related quantities from other channels of the same device; it asks for each source
 * channel by raising NeedDataFromChannelByNumberEvent and reads the reply from
 * NeededDataFromChannelByNumber right afterwards. A missing or failed input makes the result an
 * error value with state ERROR_OR_OVERFLOW, which DependentShowValues turns into an error
 * description.
 */
using System;
using System.Linq;
using Melvitia.Display.Models;
using Melvitia.Display.ViewModels.RSLogger;
using Melvitia.Configuration.Types;
using Melvitia.Configuration.Types.ULogger;
using Melvitia.GUICompoment.MVVMCommon;


namespace Melvitia.Display.ViewModels.ULogger
{    
    public class ULoggerChannelViewModel : ChannelViewModel
    {
        #region events

        /// <summary>
        /// Zadani o jeden z priznaku pro vypocty zavislych velicin (74ho prikazu)
        /// </summary>
        public event EventHandler<NeedDataFromChannelByNumberEventArg> NeedDataFromChannelByNumberEvent;
        #endregion

        #region privates

        /// <summary>
        /// Pro vypocty zavislych velicin (74ho prikazu) obsahuje aktualni hodnotu fyzicke velicinu z kanalu urceneho cislem 
        /// </summary>
        internal CommService.Common.OperationThreads.ChannelCurrentMeasuredDataDecoded NeededDataFromChannelByNumber { get; set; }
        #endregion

        #region properties

        public override string GrafLineDescription
        {
            get
            {
                string description = "";
                // In a custom display the device description is prefixed; for example device
                // "Hall" and channel "T1" give "Hall T1", while a common display shows just "T1".
                if (this.DisplayModel.IsCustomDisplay)
                {
                    description += ULoggerConfiguration.DeviceDescription + " ";
                }
                description += ULoggerChannelConfiguration.Description;
                return description;
            }
        }
        #region informacni region

        /// <summary>
        /// pripadne globalni alarmy pro zobrazeni
        /// </summary>
        public override VisionDataModel.CommonData VisionDeviceData
        {
            get
            {
                return this.DisplayModel.VisionData.ULoggerData;
            }
        }

        #endregion

        #endregion

        #region Events

        /// <summary>
        /// event nuluji minimalni a maximalni hodnoty zaznamenane na kanale 
        /// </summary>
        public event EventHandler<EraseMinMaxValuesEventArgs> EraseMinMaxValuesEvent;
        #endregion

        #region ULogger properties
        /// <summary>
        /// Pro menuy konfigurace kanalu ULogger obsadit (DataContext).
        /// </summary>
        internal ChannelULogger ULoggerChannelConfiguration
        {
            get
            {
                // The members below dereference this without a null check, so the channel
                // configuration has to be a ChannelULogger.
                return ChannelConfiguration as ChannelULogger;
            }
        }
        /// <summary>
        /// Pro vypocty zavislych velicin.
        /// </summary>
        internal ConfigurationULogger ULoggerConfiguration
        {
            get
            {
                return DeviceSettings.Configuration as ConfigurationULogger;
            }
        }

        public CommService.Common.OperationThreads.ULogger.ULoggerChannelCurrentMeasuredDataDecoded ULoggerChannelCurrentMeassuredData
        {
            get
            {
                // DependentShowValues reads Alarm1 and Alarm2 through this without a check, so the
                // measured data has to be the ULogger type.
                return this.ChannelCurrentMeasuredData as CommService.Common.OperationThreads.ULogger.ULoggerChannelCurrentMeasuredDataDecoded;
            }
        }
        #endregion

        public ULoggerChannelViewModel(System.Windows.Threading.Dispatcher aMainDispatcher, DisplayModel aDisplayModel, Graphs.GraphViewModel aGraphViewModel, DeviceDisplaySettingsModel aDeviceSettings, IChannel channelData, CommService.Common.OperationThreads.ChannelCurrentMeasuredDataDecoded aChannelCurrentMeasuredData, MinMaxTimeMarksChannelModel aMinMaxTimeMarks) : base(aMainDispatcher, aDisplayModel, aGraphViewModel, aDeviceSettings, channelData, aChannelCurrentMeasuredData, aMinMaxTimeMarks)
        {
            EraseChannelMinMaxValuesCommand = new RelayCommand(o =>
            {
                // Prevedu channel na bit pole (musej bejt v poradi od MSB - stejně jako jsou kanály zobrazeny na displeji) - poze jmeho jeden ma hodnotu true
                System.Collections.BitArray eraseChannels = new System.Collections.BitArray(8, false);
                // Channel numbers are 1-based and the array holds 8 bits, so Number must lie from
                // 1 to 8; channel 3 sets index 2 and all other bits stay false.
                eraseChannels[ChannelConfiguration.Number - 1] = true;
                if (this.EraseMinMaxValuesEvent != null)
                {
                    // The device is identified by its serial number converted with ToBCDInt;
                    // nothing is raised when there is no subscriber.
                    EraseMinMaxValuesEvent(this, new EraseMinMaxValuesEventArgs(this.DeviceSettings.Configuration.SerialNumber.ToBCDInt(), eraseChannels));
                }
            });
        }

        public RelayCommand EraseChannelMinMaxValuesCommand { get; private set; }
        #region Calculations

        /// <summary>
        /// Vypocty veliciny z kodovanych hodnot ziskanych z ULogger (74ho prikazu).
        /// </summary>

        internal void ComputeComputedValues(DateTime valuePCTime)
        {
            // Only these five derived types are computed; any other type leaves the measured data
            // untouched.
            switch (ULoggerChannelConfiguration.Type)
            {
                case ChannelTypeEnum.SPECIF_ENTHALPY:
                case ChannelTypeEnum.SPECIF_HUM:
                case ChannelTypeEnum.MIX_RATIO:
                case ChannelTypeEnum.ABSOL_HUM:
                case ChannelTypeEnum.HUM_INDEX:
                    // The PC time is stamped before any early return, so an error result also
                    // carries the time of this computation.
                    ULoggerChannelCurrentMeassuredData.ValuePCTime = valuePCTime;
                    Melvitia.Types.FloatAndState computedValue = new Types.FloatAndStateCommon();

                    // Teplota
                    var temperature = ConfUtils.FirstOrDefaultULoggerTemperatureChannel(this.ULoggerConfiguration);
                    if (temperature == null)
                    {
                        // Each failure path stores the value 21 with state ERROR_OR_OVERFLOW and
                        // returns; DependentShowValues casts that value to error code 21 and shows
                        // its text if ULoggerChannelErrorCodes lists it. ValueTime is not changed
                        // on these paths.
                        computedValue = new Types.FloatAndStateCommon(21f, Utils.ConvertUtils.FloatStateEnum.ERROR_OR_OVERFLOW);
                        this.ChannelCurrentMeasuredData.Actual = computedValue;
                        return;
                    }
                    if (this.NeedDataFromChannelByNumberEvent != null)
                    {
                        this.NeedDataFromChannelByNumberEvent(this, new NeedDataFromChannelByNumberEventArg(temperature.Number));
                    }
                    if (this.NeededDataFromChannelByNumber == null || this.NeededDataFromChannelByNumber.Actual.State != Utils.ConvertUtils.FloatStateEnum.OK)
                    {
                        computedValue = new Types.FloatAndStateCommon(21f, Utils.ConvertUtils.FloatStateEnum.ERROR_OR_OVERFLOW);
                        this.ChannelCurrentMeasuredData.Actual = computedValue;
                        return;
                    }
                    // The temperature is converted from the configured default unit to Celsius and
                    // copied out with its time before the next request overwrites the shared reply
                    // slot; for example 68 °F becomes 20 °C.
                    var t_value = new Types.FloatAndStateCommon(Quantities.UnitConverter.ConvertValue(this.NeededDataFromChannelByNumber.Actual.Value, this.ULoggerConfiguration.TemperatureUnitDefault, Melvitia.Configuration.Types.TemperatureUnitEnum.Celsius), Utils.ConvertUtils.FloatStateEnum.OK);
                    DateTime t_valueTime = this.NeededDataFromChannelByNumber.ValueTime;

                    // Relativni vlhkost
                    var rh = ConfUtils.FirstOrDefaultULoggerRHChannel(this.ULoggerConfiguration);
                    if (rh == null)
                    {
                        computedValue = new Types.FloatAndStateCommon(21f, Utils.ConvertUtils.FloatStateEnum.ERROR_OR_OVERFLOW);
                        this.ChannelCurrentMeasuredData.Actual = computedValue;
                        return;
                    }
                    if (this.NeedDataFromChannelByNumberEvent != null)
                    {
                        this.NeedDataFromChannelByNumberEvent(this, new NeedDataFromChannelByNumberEventArg(rh.Number));
                    }
                    // Besides the state check, a negative humidity reading is treated as an error.
                    if (this.NeededDataFromChannelByNumber == null || this.NeededDataFromChannelByNumber.Actual.State != Utils.ConvertUtils.FloatStateEnum.OK || this.NeededDataFromChannelByNumber.Actual.Value < 0)
                    {
                        computedValue = new Types.FloatAndStateCommon(21f, Utils.ConvertUtils.FloatStateEnum.ERROR_OR_OVERFLOW);
                        this.ChannelCurrentMeasuredData.Actual = computedValue;
                        return;
                    }
                    var humidity = this.NeededDataFromChannelByNumber.Actual;
                    var humidityValueTime = this.NeededDataFromChannelByNumber.ValueTime;

                    //Pressure   
                    var baro = ULoggerConfiguration.Channels.FirstOrDefault(ch => ch.Measuring && ch.Type == ChannelTypeEnum.BARO); //Primo kanal atm. tlak
                    var pressure = this.ULoggerConfiguration.PressureDefaultAtmospheric*100; //100 = prevod na Pascaly. Automaticky konverze by se nekonvertovala na Pa, proto hned na začátku.
                    // The measured pressure replaces the default only when a measuring BARO
                    // channel exists, is not recalculated and its reading is OK; otherwise the
                    // default stays, for example a default of 1013 gives 101300 Pa.
                    if (baro != null && !baro.Recalculation.Enabled)
                    {
                        if (this.NeedDataFromChannelByNumberEvent != null)
                        {
                            this.NeedDataFromChannelByNumberEvent(this, new NeedDataFromChannelByNumberEventArg(baro.Number));
                        }
                        if (this.NeededDataFromChannelByNumber != null && this.NeededDataFromChannelByNumber.Actual.State == Utils.ConvertUtils.FloatStateEnum.OK)
                        {
                            // The configured pressure unit is mapped to a PressureUnitEnum and the
                            // reading converted to Pascal, the unit the calculations get from both
                            // branches.
                            pressure = Quantities.UnitConverter.ConvertValue(this.NeededDataFromChannelByNumber.Actual.Value, Melvitia.Configuration.Types.ConfUtils.GetPressUnitEnumFromConfPressType(this.ULoggerConfiguration.PressureUnit), Melvitia.Configuration.Types.PressureUnitEnum.Pascal);
                        }
                    }                    
                    switch (ULoggerChannelConfiguration.Type)
                    {
                        case ChannelTypeEnum.SPECIF_ENTHALPY:
                            computedValue = Quantities.Calculations.CalcSpecEnth(t_value, humidity, pressure);
                            break;
                        case ChannelTypeEnum.SPECIF_HUM:
                            computedValue = Quantities.Calculations.CalcSpecHum(t_value, humidity, pressure);
                            break;
                        case ChannelTypeEnum.MIX_RATIO:
                            computedValue = Quantities.Calculations.CalcMixRatio(t_value, humidity, pressure);
                            break;
                        case ChannelTypeEnum.ABSOL_HUM:
                            // Absolute humidity uses temperature and humidity only; pressure is
                            // not passed.
                            computedValue = Quantities.Calculations.CalcAbsHum(t_value, humidity);
                            break;
                        case ChannelTypeEnum.HUM_INDEX:
                            computedValue = Quantities.Calculations.CalcHumIndex(t_value, humidity, pressure);
                            break;
                    }
                    this.ChannelCurrentMeasuredData.Actual = computedValue;
                    // The result takes the temperature reading's time, not the humidity or
                    // pressure time.
                    this.ChannelCurrentMeasuredData.ValueTime = t_valueTime;
                    break;
                default:
                    break;
            }
        }
        #endregion

        /// <summary>
        /// za kazdych okolnosti.
        /// </summary>
        protected override void DependentShowValues()
        {
            // Base processing runs first; the ULogger alarm flags and error text are then set on
            // top of it.
            base.DependentShowValues();
            IsAlarm1 = ULoggerChannelCurrentMeassuredData.Alarm1;
            IsAlarm2 = ULoggerChannelCurrentMeassuredData.Alarm2;

            if (ChannelCurrentMeasuredData.Actual != null && ChannelCurrentMeasuredData.Actual.State == Utils.ConvertUtils.FloatStateEnum.ERROR_OR_OVERFLOW)
            {
                // Stays 0 if the cast fails, in which case a description is set only when the
                // table lists code 0.
                int errorCode = 0;
                try
                {
                    errorCode = (int)ChannelCurrentMeasuredData.Actual.Value;
                }
                catch
                {
                }

                // A code missing from the table leaves ErrorDesc unchanged, so an earlier
                // description may remain.
                if (Types.ErrorCodes.ULoggerChannelErrorCodes.DEV_ERR_CODE.ContainsKey(errorCode))
                {
                    this.ErrorDesc = Types.ErrorCodes.ULoggerChannelErrorCodes.DEV_ERR_CODE[errorCode];
                }
            }
        }

        /// <summary>
        /// nastavi <see cref="ViewModels.ChannelViewModel.IsAlarm" />
        /// dle typu
        /// </summary>
        protected override void SetIsAlarm()
        {
            // Either of the two device alarms marks the channel as in alarm.
            this.IsAlarm = this.IsAlarm1 || this.IsAlarm2;
        }
        /// <summary>
        /// <see cref="ULoggerChannelViewModel"/>
        /// </summary>
        internal override void SetBinaryStatesDesc()
        {
            // Binary channels show these on and off texts, taken from the channel configuration.
            this.BinaryStateTrueDesc = ULoggerChannelConfiguration.BinarDescriptionOn;
            this.BinaryStateFalseDesc = ULoggerChannelConfiguration.BinarDescriptionOff;        
        }
        /// <summary>
        /// <see cref="ULoggerChannelViewModel"/>
        /// </summary>
        internal override void SetChannelType()
        {
            // Each ULogger channel is either binary or analogue, never both, by the
            // configuration's IsBinar flag.
            IsBinar = ULoggerChannelConfiguration.IsBinar;
            IsAnalog = !IsBinar;
        }
    }
}

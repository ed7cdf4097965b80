/*
 * Adapts the shared channel view model to a multilogger channel by casting the base device data,
 * channel configuration and decoded measurements to multilogger types, then overriding the hooks
 * the base class declares for alarms, channel type, binary state texts and dependent values. Alarm
 * and error display come only from the decoded measurement, and min/max fields holding ±1e+08 are
 * shown as not set. The erase command does no erasing itself: it raises an event with the device
 * serial number and a 16-bit mask marking only this channel, and whoever subscribes acts on it.
 */
using System;
using System.Collections;
using Melvitia.Configuration.Types;
using Melvitia.CommService.Common;
using Melvitia.CommService.Common.OperationThreads;
using Melvitia.CommService.Common.OperationThreads.Multilogger;
using Melvitia.Configuration.Types.Multilogger;
using Melvitia.Display.Models;
using Melvitia.Display.ViewModels.Graphs;
using Melvitia.GUICompoment.MVVMCommon;
using Melvitia.Types.ErrorCodes;
using Melvitia.VisionDataModel;
using Melvitia.Utils.ConvertUtils;
using Melvitia.Display.Resources;
using System.Windows.Threading;

namespace Melvitia.Display.ViewModels.MultiLogger
{
    public class MultiloggerChannelViewModel:ChannelViewModel
    {
        public event EventHandler<EraseMinMaxValuesEventArgs> EraseMinMaxValuesEvent;

        public override CommonData VisionDeviceData
        {
            get { return DisplayModel.VisionData.MultiLoggerData; }
        }
          
        /// <summary>
        /// The as-casts in these properties yield null when the base object is of another type, so
        /// members that dereference them would then throw.
        /// </summary>
        public ChannelMultilogger MultiloggerChannelConfiguration
        {
            get { return ChannelConfiguration as ChannelMultilogger; }
        }

        public ConfigurationMultiLogger MultiloggerConfiguration
        {
            get { return DeviceSettings.Configuration as ConfigurationMultiLogger; }
        }

        public  MultiloggerChannelCurrentMeassuredDataDecoded MultiloggerChannelCurrentMeassuredData
        {
            get { return ChannelCurrentMeasuredData as MultiloggerChannelCurrentMeassuredDataDecoded; }
        }

        /// <summary>
        /// Description for graph legend
        /// </summary>
        public override string GrafLineDescription
        {
            get
            {
                // Only a custom display prefixes the device description plus a space; otherwise
                // the legend is the configuration's extended text for this channel number alone.
                string channelDescription = "";

                if (DisplayModel.IsCustomDisplay)
                {
                    channelDescription += MultiloggerConfiguration.DeviceDescription + " ";
                }

                channelDescription += MultiloggerConfiguration.GetChannelDescriptionExt(MultiloggerChannelConfiguration.Number);

                return channelDescription;
            }
        }

        public RelayCommand EraseChannelMinMaxValuesCommand { get; private set; }

        /// <summary>
        /// Init MultiloggerChannelViewModel
        /// </summary>
        /// <param name="aMainDispatcher"></param>
        /// <param name="aDisplayModel"></param>
        /// <param name="aGraphViewModel"></param>
        /// <param name="aDeviceSettings"></param>
        /// <param name="channelData"></param>
        /// <param name="aChannelCurrentMeasuredData"></param>
        /// <param name="aMinMaxTimeMarks"></param>
        public MultiloggerChannelViewModel(Dispatcher aMainDispatcher, DisplayModel aDisplayModel,
            GraphViewModel aGraphViewModel, DeviceDisplaySettingsModel aDeviceSettings, IChannel channelData,
            ChannelCurrentMeasuredDataDecoded aChannelCurrentMeasuredData, MinMaxTimeMarksChannelModel aMinMaxTimeMarks) :
            base(aMainDispatcher, aDisplayModel, aGraphViewModel, aDeviceSettings, channelData, aChannelCurrentMeasuredData, aMinMaxTimeMarks)
        {
            EraseChannelMinMaxValuesCommand = new RelayCommand((o) =>
            {
                // Bit index is channel number minus one, so channel 1 sets bit 0 and channel 16
                // sets bit 15; a number outside 1..16 makes the BitArray indexer throw.
                BitArray bitArray = new BitArray(16, false);
                bitArray[ChannelConfiguration.Number - 1] = true;
                // With no subscriber the command does nothing.
                if (EraseMinMaxValuesEvent != null)
                {
                    EraseMinMaxValuesEvent(this, new EraseMinMaxValuesEventArgs(
                        DeviceSettings.Configuration.SerialNumber.ToBCDInt(), bitArray));
                }
            });
        }

        /// <summary>
        /// Update depend data
        /// </summary>
        protected override void DependentShowValues()
        {
            IsAlarm1 = MultiloggerChannelCurrentMeassuredData.Alarm1;
            IsAlarm2 = MultiloggerChannelCurrentMeassuredData.Alarm2;

            //show error
            if (ChannelCurrentMeasuredData.Actual != null && ChannelCurrentMeasuredData.Actual.State == FloatStateEnum.Error)
            {
                int errCode = 0;
                try
                {
                    // The cast truncates the value to the error code; any exception is swallowed
                    // and leaves the code at 0.
                    errCode = (int)ChannelCurrentMeasuredData.Actual.Value;
                }
                catch { }
                // Codes missing from the table leave ErrorDesc as it was.
                if (MultiLoggerChannelErrorCodes.DEV_ERR_CODE.ContainsKey(errCode))
                {
                    ErrorDesc = MultiLoggerChannelErrorCodes.DEV_ERR_CODE[errCode];
                }                
            }
            //show min max values
            if (ChannelCurrentMeasuredData.Min != null && ChannelCurrentMeasuredData.Min.Value == 1e+08f)
            {
                // A minimum equal to 1e+08 is treated as not yet recorded, and likewise a maximum
                // equal to -1e+08 below.
                MinValue = StrLocal.NotSetStr;
            }

            if (ChannelCurrentMeasuredData.Max != null && ChannelCurrentMeasuredData.Max.Value == -1e+08f)
            {
                MaxValue = StrLocal.NotSetStr;
            }
        }

        /// <summary>
        /// Set IsAlarm
        /// </summary>
        protected override void SetIsAlarm()
        {
            // The channel is in alarm when either alarm level is active.
            IsAlarm = IsAlarm1 || IsAlarm2;
        }

        /// <summary>
        /// Set IsAnalog, IsBinar - is the channel binary or analog
        /// </summary>
        internal override void SetChannelType()
        {
            // The configuration decides from the input setting; IsAnalog is its negation, so
            // exactly one of the two is true.
            IsBinar = MultiloggerConfiguration.IsProbeBinary(MultiloggerChannelConfiguration.Input);
            IsAnalog = !IsBinar;
        }
      
        /// <summary>
        /// Description of binary states
        /// </summary>
        internal override void SetBinaryStatesDesc()
        {
            // Input 0x02 takes description set A; any other input takes set B.
            if (MultiloggerChannelConfiguration.Input == 0x02)
            {
                BinaryStateFalseDesc = MultiloggerConfiguration.BinaryStateFalseDescriptionA;
                BinaryStateTrueDesc = MultiloggerConfiguration.BinaryStateTrueDescriptionA;
            }
            else
            {
                BinaryStateFalseDesc = MultiloggerConfiguration.BinaryStateFalseDescriptionB;
                BinaryStateTrueDesc = MultiloggerConfiguration.BinaryStateTrueDescriptionB;
            }
        }
    }
}

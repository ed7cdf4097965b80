using System;
using System.Collections.Generic;

namespace Melvitia.Reports.ReportTotal
{
    public class ConfigChannelChecked
    {
        public bool IsVisible { get; set; }
        public ChannelCheckedControlFlags ControlFlags { get; set; }

        public UInt32 OptionsCode
        {
            get
            {
                if (IsVisible)
                    return TBL_TO_CODE[ControlFlags];
                return CODE_INVISIBLE;
            }
            set
            {
                ChannelCheckedControlFlags controlFlags;
                if (TBL_FROM_CODE.TryGetValue(value, out controlFlags))
                {
                    IsVisible = true;
                    ControlFlags = controlFlags;
                }
                else
                {
                    IsVisible = false;
                }
            }
        }

        public bool IsManualMode
        {
            get { return ControlFlags == ChannelCheckedControlFlags.None; }
        }

        public bool IsAutomaticMode
        {
            get { return ControlFlags != ChannelCheckedControlFlags.None; }
        }

        #region Константы

        private static readonly UInt32 CODE_INVISIBLE = 0x00000000;

        private static readonly Dictionary<UInt32, ChannelCheckedControlFlags> TBL_FROM_CODE =
            new Dictionary<UInt32, ChannelCheckedControlFlags>
	        {
                { 0x00000001 /* Ручной доступ */, ChannelCheckedControlFlags.None },
                { 0x00000002 /* Авто, Ev. Alarm */, ChannelCheckedControlFlags.OnEventAlarm },
                { 0x00000003 /* Авто, Cur. Alarm */, ChannelCheckedControlFlags.OnCurrentAlarm },
                { 0x00000004 /* Авто, Ev. Error */, ChannelCheckedControlFlags.OnEventError },
                { 0x00000005 /* Авто, Cur. Error */, ChannelCheckedControlFlags.OnCurrentError },
                { 0x00000006 /* Авто, Ev. Alarm, Ev. Error */, ChannelCheckedControlFlags.OnEventAlarm | ChannelCheckedControlFlags.OnEventError },
                { 0x00000007 /* Авто, Ev. Alarm, Cur. Error */, ChannelCheckedControlFlags.OnEventAlarm | ChannelCheckedControlFlags.OnCurrentError },
                { 0x00000008 /* Авто, Cur. Alarm, Ev. Error */, ChannelCheckedControlFlags.OnCurrentAlarm | ChannelCheckedControlFlags.OnEventError },
                { 0x00000009 /* Авто, Cur. Alarm, Cur. Error */, ChannelCheckedControlFlags.OnCurrentAlarm | ChannelCheckedControlFlags.OnCurrentError },
	        };

        private static readonly Dictionary<ChannelCheckedControlFlags, UInt32> TBL_TO_CODE =
            new Dictionary<ChannelCheckedControlFlags, UInt32>
	        {
                { ChannelCheckedControlFlags.None, 0x00000001 /* Ручной доступ */ },
                { ChannelCheckedControlFlags.OnEventAlarm, 0x00000002 /* Авто, Ev. Alarm */ },
                { ChannelCheckedControlFlags.OnCurrentAlarm, 0x00000003 /* Авто, Cur. Alarm */ },
                { ChannelCheckedControlFlags.OnEventError, 0x00000004 /* Авто, Ev. Error */ },
                { ChannelCheckedControlFlags.OnCurrentError, 0x00000005 /* Авто, Cur. Error */ },
                { ChannelCheckedControlFlags.OnEventAlarm | ChannelCheckedControlFlags.OnEventError, 0x00000006 /* Авто, Ev. Alarm, Ev. Error */ },
                { ChannelCheckedControlFlags.OnEventAlarm | ChannelCheckedControlFlags.OnCurrentError, 0x00000007 /* Авто, Ev. Alarm, Cur. Error */ },
                { ChannelCheckedControlFlags.OnCurrentAlarm | ChannelCheckedControlFlags.OnEventError, 0x00000008 /* Авто, Cur. Alarm, Ev. Error */ },
                { ChannelCheckedControlFlags.OnCurrentAlarm | ChannelCheckedControlFlags.OnCurrentError, 0x00000009 /* Авто, Cur. Alarm, Cur. Error */ },

                { ChannelCheckedControlFlags.OnEventAlarm | ChannelCheckedControlFlags.OnCurrentAlarm, 0x00000002 /* Авто, Ev. Alarm */ },
                { ChannelCheckedControlFlags.OnEventError | ChannelCheckedControlFlags.OnCurrentError, 0x00000004 /* Авто, Ev. Error */ },
                { ChannelCheckedControlFlags.OnEventAlarm | ChannelCheckedControlFlags.OnEventError | ChannelCheckedControlFlags.OnCurrentError, 0x00000006 /* Авто, Ev. Alarm, Ev. Error */ },
                { ChannelCheckedControlFlags.OnEventAlarm | ChannelCheckedControlFlags.OnCurrentAlarm | ChannelCheckedControlFlags.OnEventError, 0x00000006 /* Авто, Ev. Alarm, Ev. Error */ },
                { ChannelCheckedControlFlags.OnEventAlarm | ChannelCheckedControlFlags.OnCurrentAlarm | ChannelCheckedControlFlags.OnEventError | ChannelCheckedControlFlags.OnCurrentError, 0x00000006 /* Авто, Ev. Alarm, Ev. Error */ },

                { ChannelCheckedControlFlags.OnEventAlarm | ChannelCheckedControlFlags.OnCurrentAlarm | ChannelCheckedControlFlags.OnCurrentError, 0x00000007 /* Авто, Ev. Alarm, Cur. Error */ },
                { ChannelCheckedControlFlags.OnCurrentAlarm | ChannelCheckedControlFlags.OnEventError | ChannelCheckedControlFlags.OnCurrentError, 0x00000008 /* Авто, Cur. Alarm, Ev. Error */ },
	        };

        #endregion
    }
}

/*
 * Builds one channel's report tree: seven section groups are added under this item in a fixed
 * order, and the parts that do not apply to the channel type are then disabled. Visibility in this
 * tree is worked out from each node's own flags and from its children. So disabling a group here
 * hides it and everything under it in the output. Null or unknown types keep only channel info,
 * binary channels lose analog stats, and analog channels lose binary stats.
 */
using System;
using Melvitia.Reports.Data.Objects.Unique;

namespace Melvitia.Reports.ReportTotal.Data.Objects.Groups
{
	public class ChannelGroup : Melvitia.Reports.Data.Objects.Items.BaseItem
	{
		//	channel type
		public ChannelType Type
		{
			get;
			private set;
		}

		//	required decimal places
		public int Decs
		{
			get;
			set;
		}

		//	required unit
		public string Unit
		{
			get;
			set;
		}

		//	selected or unselected
		public bool Checked
		{
			get;
			set;
		}

		//	channel info
		public ChannelInfoGroup ChannelInfo
		{
			get;
			private set;
		}

		//	device info
		public DeviceInfoGroup DeviceInfo
		{
			get;
			private set;
		}

		//	record info
		public RecordInfoGroup RecordInfo
		{
			get;
			private set;
		}

		//	analog stats
		public AnalogStatsGroup AnalogStats
		{
			get;
			private set;
		}

		//	binary stats
		public BinaryStatsGroup BinaryStats
		{
			get;
			private set;
		}

		//	alarm stats
		public AlarmStatsGroup AlarmStats
		{
			get;
			private set;
		}

		//	chart image
		public ChartImageGroup ChartImage
		{
			get;
			private set;
		}

		public ChannelGroup(ChannelType channelType)
		{
			//	channel type
			if (channelType == null)
			{
				// A null type is treated as Unknown, so Type is never null and the reference check
				// below picks the channel-info-only layout.
				channelType = ChannelType.Unknown;
			}

			Type = channelType;

			//	groups
			ChannelInfo = new ChannelInfoGroup();
			AddChild(ChannelInfo);

			DeviceInfo = new DeviceInfoGroup();
			AddChild(DeviceInfo);

			RecordInfo = new RecordInfoGroup();
			AddChild(RecordInfo);

			AnalogStats = new AnalogStatsGroup();
			AddChild(AnalogStats);

			BinaryStats = new BinaryStatsGroup();
			AddChild(BinaryStats);

			AlarmStats = new AlarmStatsGroup();
			AddChild(AlarmStats);

			ChartImage = new ChartImageGroup();
			AddChild(ChartImage);

			//	build based on channel type

			//	unknown channel:
			//	only channel info group allowed
			if (ReferenceEquals(channelType, ChannelType.Unknown))
			{
				// Each disabled group and its whole subtree read as hidden; ChannelInfo stays
				// enabled, so it is the only group left showing.
				DeviceInfo.Disable();
				RecordInfo.Disable();
				AnalogStats.Disable();
				BinaryStats.Disable();
				AlarmStats.Disable();
				ChartImage.Disable();
				return;
			}

			//	general
			DeviceInfo.Firmware.Disable();
			// For every known type, the record mode, interval and cyclic rows are hidden, as is
			// the firmware row just above.
			RecordInfo.Mode.Disable();
			RecordInfo.Interval.Disable();
			RecordInfo.CyclicRecord.Disable();

			// The foreach casts each alarm item to AlarmStateGroup; only its condition, duration
			// and hysteresis rows are hidden, and the rest of each alarm state still shows.
			foreach (AlarmStateGroup alarmState in AlarmStats.Items)
			{
				alarmState.Condition.Disable();
				alarmState.Duration.Disable();
				alarmState.Hysteresis.Disable();
			}

			//	binary channel:
			//	disable some items on record info, analog stats and chart image
			if (channelType.IsBinary)
			{
				RecordInfo.Mode.Disable();
				RecordInfo.Interval.Disable();
				RecordInfo.CyclicRecord.Disable();
				RecordInfo.RecordedValues.Disable();

				// Binary channels also lose the recorded values row and the whole analog stats
				// group, and return before the analog branch, so binary stats stay.
				AnalogStats.Disable();
				return;
			}

			//	analog channel:
			//	disable some items on binary stats
			if (channelType.IsAnalog)
			{
				// Analog channels keep analog stats and the record info rows left above.
				BinaryStats.Disable();
			}
		}
	}
}

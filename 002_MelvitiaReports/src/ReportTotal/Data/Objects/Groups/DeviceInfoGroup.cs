/*
 * Holds a named group of four device rows: serial number, model, firmware and description. Each
 * row is a ValueGroup with a localized label. The fields are readonly and set once in the
 * constructor, so callers such as ChannelGroup can hide single rows by reference.
 */
using Melvitia.Reports.Data.Objects.Groups;
using Melvitia.Reports.Resources;

namespace Melvitia.Reports.ReportTotal.Data.Objects.Groups
{
	public class DeviceInfoGroup : NamedGroup<ValueGroup>
	{
		//	labels
		private static readonly string NAME_GROUP = StrLocal.FixReportsTotalGrpDevInfo;
		private static readonly string LABEL_SERIAL = StrLocal.FixReportsTotalGrpDevInfoSerialNumber;
		private static readonly string LABEL_MODEL = StrLocal.FixReportsTotalGrpDevInfoModel;
		private static readonly string LABEL_FIRMWARE = StrLocal.FixReportsTotalGrpDevInfoFirmware;
		private static readonly string LABEL_DESCRIPTION = StrLocal.FixReportsTotalGrpDevInfoDescription;

		//	serial number
		public readonly ValueGroup SerialNumber;

		//	model
		public readonly ValueGroup Model;

		//	firmware version
		public readonly ValueGroup Firmware;

		//	description
		public readonly ValueGroup Description;


		public DeviceInfoGroup() : base(NAME_GROUP)
		{
			SerialNumber = new ValueGroup(LABEL_SERIAL);
			AddChild(SerialNumber);

			Model = new ValueGroup(LABEL_MODEL);
			AddChild(Model);

			Firmware = new ValueGroup(LABEL_FIRMWARE);
			AddChild(Firmware);

			Description = new ValueGroup(LABEL_DESCRIPTION);
			// Tag is a free integer on every item and defaults to 0; only the description row gets
			// 1 here.
			Description.Tag = 1;
			AddChild(Description);
		}
	}
}

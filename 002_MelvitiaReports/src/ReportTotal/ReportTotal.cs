/*
 * Turns a recorded data set into a FastReport summary with one entry per analog or binary channel,
 * then previews, prints or saves it as PDF. Import must run first: it rebuilds the channel list,
 * running the shared analyser for each channel and copying names, device and record details,
 * statistics, alarms and chart into a ChannelGroup, and it stores the title and company
 * parameters. Show and ExportToAdobe then call BuildReport, which reloads the template and binds
 * that list and those parameters. ConfigChannelChecked decides how each channel's pass mark is
 * set, so it should be configured before Import.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

using Melvitia.Types.Companies;
using Melvitia.Record.RecordDataTypes.DataGridModels;
using Melvitia.Record.RecordDataTypes.DataGridModels.Columns;
using Melvitia.Reports.ReportTotal.Data.Helpers;
using Melvitia.Reports.ReportTotal.Data.Helpers.Interfaces;
using Melvitia.Reports.ReportTotal.Data.Objects.Groups;
using Melvitia.Reports.Data.Objects.Unique;
using Melvitia.Reports.Data.Helpers;
using Melvitia.Reports.Resources;

using FastReport;
using FastReport.Export.Pdf;
using FastReport.Preview;
using FastReport.Utils;
using FastReport.DevComponents.DotNetBar;

namespace Melvitia.Reports.ReportTotal
{
	/// <summary>
	/// Owns a FastReport Report and its EnvironmentSettings, so callers should dispose it when
	/// done.
	/// </summary>
	public class ReportTotal : IDisposable
	{
		private bool disposed;

		private Report report;
		private EnvironmentSettings eSettings;

		private string reportTitle;
		private ParamsGeneral paramsGeneral;
		private ParamsCompany paramsCompany;
		private ParamsCopyright paramsCopyright;
		/// <summary>
		/// Holds one entry per imported channel and is registered as the report's "Channels" data
		/// source; each Import clears and refills it.
		/// </summary>
		private List<ChannelGroup> channels;

		/// <summary>
		/// Read by Import, which sets each channel's Checked flag, and by BuildReport, which shows
		/// or hides the checkbox, so change it before those calls.
		/// </summary>
		public ConfigChannelChecked ConfigChannelChecked { get; private set; }
		private readonly object sync = new object();

		public ReportTotal()
		{
			channels = new List<ChannelGroup>();

			report = new Report();
			eSettings = new EnvironmentSettings();
			eSettings.PreviewSettings.Buttons = (PreviewButtons.Print | PreviewButtons.Save | PreviewButtons.Find | PreviewButtons.Zoom | PreviewButtons.PageSetup | PreviewButtons.Navigator | PreviewButtons.Close);
			eSettings.PreviewSettings.Clouds = PreviewClouds.None;
			eSettings.PreviewSettings.Exports = PreviewExports.Excel2007Export;
			eSettings.UIStyle = UIStyle.Office2007Black;
			eSettings.ReportSettings.ShowPerformance = true;
			// The handler runs each time a preview window opens and trims the Save menu.
			eSettings.PreviewSettings.PreviewOpened += PreviewHack;

			ConfigChannelChecked = new ConfigChannelChecked();
		}
		/// <summary>
		/// The finalizer only marks the object disposed; the report and settings are released only
		/// by an explicit Dispose.
		/// </summary>
		~ReportTotal()
		{
			Dispose(false);
		}

		#region IDisposable

		private void Dispose(bool disposeManaged)
		{
			if (!disposed)
			{
				if (disposeManaged)
				{
					// Taking the lock keeps the two Dispose calls from overlapping with another
					// thread disposing the same object.
					lock (sync)
					{
						if (report != null)
							report.Dispose();

						if (eSettings != null)
							eSettings.Dispose();
					}
				}

				disposed = true;
			}
		}
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		#endregion IDisposable

		#region Public

		public void Show(bool showPrinterDialog)
		{
			BuildReport();

			report.PrintSettings.ShowDialog = showPrinterDialog;
			// Prepare returns false when the report cannot be built, and the preview is then
			// skipped.
			if (report.Prepare())
				report.ShowPrepared();
		}
		public void Show()
		{
			Show(true);
		}

		public void ExportToAdobe(string directory, string fileName)
		{
			using (PDFExport pdfExport = new PDFExport())
			{
				using (SaveFileDialog sfd = new SaveFileDialog())
				{
					sfd.DefaultExt = "*.pdf";
					sfd.Filter = "Adobe Acrobat (*.pdf)|*.pdf";
					sfd.InitialDirectory = directory;
					sfd.RestoreDirectory = true;
					sfd.FileName = fileName;
					// The report is built only after the user confirms a file name, so cancelling
					// the dialog does no work.
					if (sfd.ShowDialog() == DialogResult.OK)
					{
						BuildReport();

						if (report.Prepare())
						{
							report.Export(pdfExport, sfd.FileName);
						}
					}
				}
			}
		}

		/// <summary>
		/// On null data the list is left empty and the title and parameters from an earlier call
		/// are kept. Without a DateTimeColumn nothing is imported, and columns that are neither
		/// analog nor binary channels are skipped.
		/// </summary>
		public void Import(string reportTitle, ParamsGeneral paramsGeneral, ParamsCompany paramsCompany, ParamsCopyright paramsCopyright, ParamsStatistics paramsStatistics, Dictionary<string, ParamsChannel> paramsChannels, CommonModel virtualizationChannels)
		{
			channels.Clear();

			if (virtualizationChannels != null)
			{
				this.reportTitle = string.IsNullOrEmpty(reportTitle) ? DEF_REPORT_TITLE : reportTitle;
				this.paramsGeneral = paramsGeneral;
				this.paramsCompany = paramsCompany;
				this.paramsCopyright = paramsCopyright;

				Device device = virtualizationChannels.Header.Device;

				int indexDateTimeColumn = device.Columns.FindIndex((x) => x is DateTimeColumn);
				if (indexDateTimeColumn >= 0)
				{
					// A single analyser is reused for every column, and each Analyse call runs
					// before the Import helpers read its results for that column.
					DataAnalyser dataAnalyser = new DataAnalyser();

					DateTimeColumn dataDateTimeColumn = device.Columns[indexDateTimeColumn] as DateTimeColumn;
					List<object[]> dataRows = virtualizationChannels.Data;

					for (int columnIndex = 0, columnCount = device.Columns.Count; columnIndex < columnCount; ++columnIndex)
					{
						ChannelGroup channel = null;

						Channel dataChannel = device.Columns[columnIndex] as Channel;
						if (dataChannel != null)
						{
							if (dataChannel is AnalogChannel)
							{
								AnalogChannel dataAnalogChannel = dataChannel as AnalogChannel;

								channel = new ChannelGroup(ChannelType.Analog);

								dataAnalyser.Analyse(dataRows, dataDateTimeColumn, indexDateTimeColumn, dataAnalogChannel, columnIndex, paramsStatistics);
							}
							else if (dataChannel is BinaryChannel)
							{
								BinaryChannel dataBinaryChannel = dataChannel as BinaryChannel;

								channel = new ChannelGroup(ChannelType.Binary);

								dataAnalyser.Analyse(dataRows, dataDateTimeColumn, indexDateTimeColumn, dataBinaryChannel, columnIndex, paramsStatistics);
							}

							if (channel != null)
							{
								bool isChannelChecked;
								// ImportChannelInfo runs first because it sets channel.Decs, which
								// ImportChannelStats uses to format values.
								ImportChannelInfo(channel, dataChannel, paramsChannels, out isChannelChecked);
								ImportDeviceInfo(channel, device);
								ImportRecordInfo(channel, dataAnalyser);

								bool isEventAlarm, isCurrentAlarm;
								bool isEventError, isCurrentError;
								ImportChannelStats(channel, dataAnalyser, out isEventError, out isCurrentError);
								ImportAlarmStats(channel, dataAnalyser, out isEventAlarm, out isCurrentAlarm);

								ImportChartImage(channel, dataChannel, paramsChannels);

								// This step runs last because it combines the flags from the
								// earlier steps.
								ImportChannelChecked(channel, isChannelChecked, isEventAlarm, isCurrentAlarm, isEventError, isCurrentError);

								channels.Add(channel);
							}
						}
					}
				}
			}
		}

		#endregion Public

		#region Private

		private void BuildReport()
		{
			// The template is loaded from ReportFiles next to the entry assembly on every build,
			// so each Show or export starts from a fresh layout.
			report.Load(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location) + "\\ReportFiles\\ReportTotal.frx");

			// The template must refer to this data source by the name "Channels".
			report.RegisterData(channels, "Channels");

			report.SetParameterValue("FixPage", FIX_PAGE);
			report.SetParameterValue("FixCreated", FIX_CREATED);
			report.SetParameterValue("FixCopyright", FIX_COPYRIGHT);

			report.SetParameterValue("ReportTitle", reportTitle);

			// These values come from the last Import, so Import must have been called before any
			// build.
			report.SetParameterValue("CompanyLogoFilePath", paramsCompany.LogoFilePath);
			report.SetParameterValue("CompanyHttp", paramsCompany.Http);
			report.SetParameterValue("CompanyAddress", paramsCompany.Address);

			report.SetParameterValue("CopyrightWho", paramsCopyright.Who);
			report.SetParameterValue("CopyrightHttp", paramsCopyright.Http);

			report.SetParameterValue("ChannelCheckBoxVisible", ConfigChannelChecked.IsVisible);
		}

		private void ImportChannelInfo(ChannelGroup channel, Channel dataChannel, Dictionary<string, ParamsChannel> paramsChannels, out bool isChannelChecked)
		{
			ChannelInfoGroup chInfo = channel.ChannelInfo;

			// Binary channels get zero decimals and an empty unit, so later formatting treats them
			// as unitless values.
			if (dataChannel is AnalogChannel)
			{
				AnalogChannel dataAnalogChannel = dataChannel as AnalogChannel;

				channel.Decs = dataAnalogChannel.QuantityDecs;
				channel.Unit = dataAnalogChannel.QuantityUnit;

				chInfo.Name.Value = Formatter.FormatAnalogChannelName(dataAnalogChannel.PhysicalNumber, dataAnalogChannel.Description, dataAnalogChannel.QuantityName, dataAnalogChannel.QuantityUnit);
			}
			else if (dataChannel is BinaryChannel)
			{
				BinaryChannel dataBinaryChannel = dataChannel as BinaryChannel;

				channel.Decs = 0;
				channel.Unit = string.Empty;

				chInfo.Name.Value = Formatter.FormatBinaryChannelName(dataBinaryChannel.PhysicalNumber, dataBinaryChannel.Description, dataBinaryChannel.SignalName);
			}

			ParamsChannel channelParams;
			// Channels with no entry in paramsChannels keep an empty comment and approver and
			// count as unchecked in manual mode.
			if (paramsChannels.TryGetValue(dataChannel.PropertyNameColumn, out channelParams))
			{
				isChannelChecked = channelParams.IsChecked;

				chInfo.Comment.Value = channelParams.Comment;
				chInfo.ApprovedBy.Value = channelParams.ApprovedBy;
			}
			else
			{
				isChannelChecked = false;
			}
		}
		private void ImportDeviceInfo(ChannelGroup channel, Device device)
		{
			DeviceInfoGroup devInfo = channel.DeviceInfo;

			devInfo.SerialNumber.Value = device.SerialNumber;
			devInfo.Model.Value = device.ModelName;
			// These fields are set to null so they appear blank in the report.
			devInfo.Firmware.Value = null;

			devInfo.Description.Value = Formatter.Format(device.Description);
		}
		private void ImportRecordInfo(ChannelGroup channel, DataAnalyser data)
		{
			IRecordInfoData recData = data.RecordInfo;
			RecordInfoGroup recInfo = channel.RecordInfo;

			recInfo.Mode.Value = null;
			recInfo.Interval.Value = null;

			recInfo.CyclicRecord.Value = null;

			recInfo.RecordedValues.Value = Formatter.Format(recData.RecordedValues);

			recInfo.FirstTime.Value = Formatter.Format(recData.FirstTime);
			recInfo.LastTime.Value = Formatter.Format(recData.LastTime);
		}
		private void ImportChannelStats(ChannelGroup channel, DataAnalyser data, out bool wasEventError, out bool isCurrentError)
		{
			wasEventError = false;
			isCurrentError = false;

			if (channel.Type == ChannelType.Analog)
			{
				IAnalogStatsData analogData = data.AnalogStats;
				AnalogStatsGroup analogStats = channel.AnalogStats;

				analogStats.MinimumAndTime.Value = Formatter.Format(analogData.MinimumTime, analogData.MinimumValue, channel.Decs);
				analogStats.MaximumAndTime.Value = Formatter.Format(analogData.MaximumTime, analogData.MaximumValue, channel.Decs);
				analogStats.Average.Value = Formatter.Format(analogData.AverageValue, channel.Decs);
				analogStats.StDev.Value = Formatter.Format(analogData.StDevValue, channel.Decs);
				// MKT always uses two decimals, whatever the channel's own precision.
				analogStats.MKT.Value = Formatter.Format(analogData.MKTValue, 2);

				analogStats.ValuesCount.Value = analogData.ValuesCount;
				analogStats.ErrorsCount.Value = analogData.ErrorsCount;
				analogStats.InterruptsCount.Value = analogData.InterruptsCount;

				// A single logged error counts as an error event, while isCurrentError comes from
				// the analyser as it is.
				wasEventError = (analogData.ErrorsCount > 0);
				isCurrentError = analogData.CurrentError;
			}
			else if (channel.Type == ChannelType.Binary)
			{
				// The loop length comes from the group's States array, and the analyser's
				// BinaryStats is read at the same positions.
				for (int stateIndex = 0; stateIndex < channel.BinaryStats.States.Length; ++stateIndex)
				{
					IBinaryStateData stateData = data.BinaryStats[stateIndex];
					BinaryStateGroup stateStats = channel.BinaryStats.States[stateIndex];

					stateStats.State.Value = Formatter.Format(stateData.State);
					stateStats.Duration.Value = Formatter.Format(stateData.Duration);
					stateStats.ChangesCount.Value = stateData.ChangesCount;
				}
			}
		}
		private void ImportAlarmStats(ChannelGroup channel, DataAnalyser data, out bool wasEventAlarm, out bool isCurrentAlarm)
		{
			wasEventAlarm = false;
			isCurrentAlarm = false;

			// The count of alarm slots comes from the group, and each slot reads the analyser's
			// AlarmStats at the same index.
			for (int alarmIndex = 0; alarmIndex < channel.AlarmStats.Alarms.Length; ++alarmIndex)
			{
				IAlarmStateData alarmData = data.AlarmStats[alarmIndex];
				AlarmStateGroup alarmStats = channel.AlarmStats.Alarms[alarmIndex];

				alarmStats.FirstTime.Value = Formatter.Format(alarmData.FirstTime);
				alarmStats.LastTime.Value = Formatter.Format(alarmData.LastTime);
				alarmStats.LongestDuration.Value = Formatter.Format(alarmData.LongestDuration);
				alarmStats.TotalDuration.Value = Formatter.Format(alarmData.TotalDuration);

				alarmStats.EventsCount.Value = alarmData.EventsCount;
				if (alarmData.EventsCount > 0)
				{
					wasEventAlarm = true;
				}

				alarmStats.CurrentStatus.Value = new AlarmStatus { Value = alarmData.CurrentStatus };
				// A CurrentStatus of false is what sets isCurrentAlarm, so one false slot among
				// several is enough.
				if (!alarmData.CurrentStatus)
				{
					isCurrentAlarm = true;
				}
			}

			// The alarm figures are still filled in even when the section is hidden.
			if (!paramsGeneral.AlarmStatsVisible)
			{
				channel.AlarmStats.Visible = false;
			}
		}
		private void ImportChartImage(ChannelGroup channel, Channel dataChannel, Dictionary<string, ParamsChannel> paramsChannels)
		{
			ParamsChannel channelParams;
			if (paramsChannels.TryGetValue(dataChannel.PropertyNameColumn, out channelParams))
			{
				// When no parameters exist for the channel, the chart image keeps whatever value
				// the group already had.
				channel.ChartImage.Value = channelParams.Chart;
			}
		}
		/// <summary>
		/// In manual mode the pass mark comes only from the user's per-channel flag. Otherwise the
		/// channel fails if any enabled rule has fired. For example, with OnEventAlarm and
		/// OnCurrentError enabled, no alarm events and a current error, the result is true and
		/// Checked becomes false.
		/// </summary>
		private void ImportChannelChecked(ChannelGroup channel, bool isChannelChecked, bool wasEventAlarm, bool isCurrentAlarm, bool wasEventError, bool isCurrentError)
		{
			if (ConfigChannelChecked.IsManualMode)
			{
				channel.Checked = isChannelChecked;

				return;
			}

			// This stays false when no control flags are set, so every channel then passes.
			bool isCheckedReaction = false;

			if ((ConfigChannelChecked.ControlFlags & ChannelCheckedControlFlags.OnEventAlarm) == ChannelCheckedControlFlags.OnEventAlarm)
			{
				isCheckedReaction |= wasEventAlarm;
			}

			if ((ConfigChannelChecked.ControlFlags & ChannelCheckedControlFlags.OnCurrentAlarm) == ChannelCheckedControlFlags.OnCurrentAlarm)
			{
				isCheckedReaction |= isCurrentAlarm;
			}

			if ((ConfigChannelChecked.ControlFlags & ChannelCheckedControlFlags.OnEventError) == ChannelCheckedControlFlags.OnEventError)
			{
				isCheckedReaction |= wasEventError;
			}

			if ((ConfigChannelChecked.ControlFlags & ChannelCheckedControlFlags.OnCurrentError) == ChannelCheckedControlFlags.OnCurrentError)
			{
				isCheckedReaction |= isCurrentError;
			}

			channel.Checked = !isCheckedReaction;
		}

		/// <summary>
		/// Finds the toolbar's Save button and hides its sub-items that have no name or are named
		/// "Excel2003Document". Any missing piece along the way makes it return without changes.
		/// </summary>
		private void PreviewHack(object sender, EventArgs e)
		{
			PreviewControl pc = sender as PreviewControl;
			if (pc != null)
			{
				if (pc.ToolBar != null)
				{
					SubItemsCollection items = pc.ToolBar.Items;
					if (items != null)
					{
						int i = items.IndexOf("btnSave");
						if (i >= 0)
						{
							ButtonItem item = items[i] as ButtonItem;
							if (item != null)
							{
								if (item.SubItems != null)
								{
									foreach (BaseItem subItem in item.SubItems)
									{
										if (string.IsNullOrEmpty(subItem.Name) || subItem.Name.Equals("Excel2003Document"))
										{
											subItem.Visible = false;
										}
									}
								}
							}
						}
					}
				}
			}
		}

		#endregion Private

		#region Fix

		/// <summary>
		/// The localized captions are read once per type and passed to the template as fixed
		/// parameters on every build.
		/// </summary>
		private static readonly string FIX_PAGE = StrLocal.FixReportsTotalPage;
		private static readonly string FIX_CREATED = StrLocal.FixReportsTotalCreated;
		private static readonly string FIX_COPYRIGHT = StrLocal.FixReportsTotalCopyright;

		/// <summary>
		/// Used by Import when the caller gives a null or empty title.
		/// </summary>
		private static readonly string DEF_REPORT_TITLE = StrLocal.FixReportsTotalDefaultTitle;

		#endregion Fix
	}
}

/*
 * Wraps a FastReport report that previews, prints or exports to PDF a sectioned summary held in
 * SectionItems. Callers fill sections and rows through the AddNew methods, then call Show or
 * ExportToAdobe. Both of these reload the template, bind the current section list and set the
 * fixed text parameters before preparing. One EnvironmentSettings instance sets the preview's look
 * and buttons, and its PreviewOpened event hides some save formats.
 */
using System;
using System.Windows.Forms;
using FastReport;
using FastReport.DevComponents.DotNetBar;
using FastReport.Export.Pdf;
using FastReport.Preview;
using FastReport.Utils;
using Melvitia.Reports.ReportConfig.Data.Objects.Items;

namespace Melvitia.Reports.ReportConfig
{
	public class ReportConfig : IDisposable
	{
		//	labels
		private static readonly string REPORT_TITLE = "Summary of all device settings";
		private static readonly string NO_DATA_MESSAGE = "No data";
		private static readonly string PAGE_LABEL = "Page";
		private static readonly string CREATED_LABEL = "created";

		private readonly object sync = new object();

		//  true if object has been disposed.
		private bool disposed;

		////    fast-report
		//	report
		private Report report;

		//	environment settings
		private EnvironmentSettings eSettings;

		/// <summary>
		/// Flat list of sections and rows; it is read again on every build, so additions made
		/// between calls show up next time.
		/// </summary>
		private SectionItems sectionItems;

		//	dispose
		private void Dispose(bool disposeManaged)
		{
			//	do nothing if object has already been disposed
			if (!disposed)
			{
				//	dispose managed resources
				if (disposeManaged)
				{
					//	synchronize
					lock (sync)
					{
						//	free managed resources being used by object

						if (report != null)
						{
							report.Dispose();
						}

						if (eSettings != null)
						{
							eSettings.Dispose();
						}
					}
				}

				disposed = true;
			}
		}

		//	build report
		private void BuildReport()
		{
			//	load background
			report.Load(@"ReportFiles\ReportConfig.frx");

			//	load data section items into frx loaded section
			report.RegisterData(sectionItems.Sections, "Sections");

			//	add parameters
			report.SetParameterValue("ReportTitle", REPORT_TITLE);
			// The template is reloaded on each build, so the parameters are set again every time.
			report.SetParameterValue("NoDataMessage", NO_DATA_MESSAGE);
			report.SetParameterValue("PageLabel", PAGE_LABEL);
			report.SetParameterValue("CreatedLabel", CREATED_LABEL);
		}

		//	preview hack
		private void PreviewHack(object sender, EventArgs e)
		{
			// Runs when a preview opens; every lookup is null-checked, so a toolbar of a different
			// shape is simply left unchanged.
			PreviewControl pc = sender as PreviewControl;

			if (pc != null && pc.ToolBar != null)
			{
				SubItemsCollection items = pc.ToolBar.Items;

				if (items != null)
				{
					int i = items.IndexOf("btnSave");

					if (i >= 0)
					{
						ButtonItem item = items[i] as ButtonItem;

						if (item != null && item.SubItems != null)
						{
							foreach (BaseItem subItem in item.SubItems)
							{
								// Hides unnamed entries and the Excel 2003 entry in the save
								// button's menu; the other named entries stay visible.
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

		//  Constructs object.
		public ReportConfig()
		{
			sectionItems = new SectionItems();

			report = new Report();
			eSettings = new EnvironmentSettings();

			//  let fast-report build preview form with print, save, find, zoom, page setup, navigator and close buttons only
			eSettings.PreviewSettings.Buttons = PreviewButtons.Print |
											  PreviewButtons.Save |
											  PreviewButtons.Find |
											  PreviewButtons.Zoom |
											  PreviewButtons.PageSetup |
											  PreviewButtons.Navigator |
											  PreviewButtons.Close;
			eSettings.PreviewSettings.Clouds = PreviewClouds.None;
			// Only the Excel 2007 export is enabled here; PreviewHack then hides further entries
			// in the save menu.
			eSettings.PreviewSettings.Exports = PreviewExports.Excel2007Export;
			eSettings.UIStyle = UIStyle.Office2007Black;
			eSettings.ReportSettings.ShowPerformance = true;

            eSettings.PreviewSettings.PreviewOpened += new EventHandler(PreviewHack);
		}

		~ReportConfig()
		{
			// The destructor body calls Dispose (false). 
			Dispose(false);
		}

		//	Dispose
		public void Dispose()
		{
			//	Dispose both managed and unmanaged resources and supress CLR to call destructor
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		//	show report
		public void Show(bool showPrinterDialog)
		{
			BuildReport();
			// The report is rebuilt on each call; the flag decides whether FastReport shows the
			// printer dialog when printing.
			report.PrintSettings.ShowDialog = showPrinterDialog;

			// When preparation fails, nothing is shown.
			if (report.Prepare())
			{
				report.ShowPrepared();
			}
		}

		public void Show()
		{
			Show(true);
		}

		//	export report
		public void ExportToAdobe(string directory, string fileName)
		{
			//	init pdf export filter
			using (PDFExport pdfExport = new PDFExport())
			//	init save file dialog
			using (SaveFileDialog saveFileDialog = new SaveFileDialog())
			{
				saveFileDialog.DefaultExt = "*.pdf";
				saveFileDialog.Filter = "Adobe Acrobat (*.pdf)|*.pdf";
				saveFileDialog.InitialDirectory = directory;
				// RestoreDirectory puts the process working directory back after the dialog, which
				// the relative template path in BuildReport relies on.
				saveFileDialog.RestoreDirectory = true;
				saveFileDialog.FileName = fileName;

				//	show dialog
				//	check dialog result and export if succeed
				if (saveFileDialog.ShowDialog() == DialogResult.OK)
				{
					// The report is built only after the user confirms a file; cancelling leaves
					// everything untouched.
					BuildReport();

					//	check report preparation and export if succeed
					if (report.Prepare())
					{
						report.Export(pdfExport, saveFileDialog.FileName);
					}
				}
			}
		}

		public void ClearAllSections()
		{
			sectionItems.Clear();
		}

		public void AddNewSection(string parentId, string id, object title)
		{
			// Parents must be added before their children, and ids must be unique and non-empty;
			// otherwise SectionItems throws ArgumentException.
			sectionItems.AddNewSection(parentId, id, title);
		}

		public void AddNewSection(string id, object title)
		{
			sectionItems.AddNewSection(id, title);
		}

		public void AddNewData(string id, object label, object value)
		{
			// The row goes into the section with this id; a null value makes it a label-only line.
			sectionItems.AddNewData(id, label, value);
		}

		public void AddNewData(string id, object label)
		{
			sectionItems.AddNewData(id, label);
		}
	}
}

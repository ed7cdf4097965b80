/*
 * Builds and drives a record viewer with four desktops (data table, all-in-one chart,
 * channel-by-channel charts and statistics) around one record model, and links them through a
 * shared filter and an export-and-report dialog. The constructor fixes the order: a subclass
 * supplies the record model, the filter, grid, graph and statistics viewmodels are built from it,
 * then the desktops and their toolbars are built, and the dialog wrapper is wired with callbacks
 * back into this controller. Applying a filter zooms both chart views, refilters the record and
 * reloads table and statistics. Views are created and released through the stored dispatcher, and
 * toolbar toggles follow viewmodel visibility events.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Printing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Melvitia.GUICompoment.GUICompomentBasic.DesktopAndPanel;
using Melvitia.Record.RecordDataTypes.DataGridModels;
using Melvitia.Record.RecordGUI.Models;
using Melvitia.Record.RecordGUI.Resources;
using Melvitia.Record.RecordGUI.ViewModels;
using Melvitia.Record.RecordGUI.ViewModels.DataGridViewModels;
using Melvitia.Record.RecordGUI.ViewModels.ExportAndReportViewModels;
using Melvitia.Record.RecordGUI.ViewModels.GraphViewModels;
using Melvitia.Record.RecordGUI.ViewModels.GraphViewModels.Graphs;
using Melvitia.Record.RecordGUI.ViewModels.StatisticsViewModels;
using Melvitia.Record.RecordGUI.Views;
using Melvitia.Record.RecordGUI.Views.DataGridViews;
using Melvitia.Record.RecordGUI.Views.ExportAndReportViews;
using Melvitia.Record.RecordGUI.Views.GraphViews.Graphs;
using Melvitia.Record.RecordGUI.Views.StatisticsViews;
using Melvitia.RecordCodecs;
using Melvitia.Reports;
using Melvitia.Reports.Code.Final.Common.Settings;
using Melvitia.Turtle.ControlLibrary.EventHandlers;
using Melvitia.Turtle.ControlLibrary.Helpers;
using Melvitia.Turtle.ControlLibrary.Wrappers;
using Melvitia.VisionDataModel;

namespace Melvitia.Record.RecordGUI
{
	/// <summary>
	/// Abstract class for record GUI controllers.
	/// </summary>
	public abstract class RecordGUIController : IDisposable
	{
		/// <summary>
		/// Holds the desktops and the dialog overlay; it must exist before InitializeView runs,
		/// because that method adds the four desktops to it.
		/// </summary>
		protected DesktopAndPanelViewModel desktopAndPanelViewModel;
		/// <summary>
		/// The constructor, InitializeView and Dispose create or clear views through this
		/// dispatcher, and the copy and export paths wait on it for idle priority so pending layout
		/// finishes first.
		/// </summary>
		protected Dispatcher mainDispatcher;

		/// <summary>
		/// Help toggle for the table desktop; it is null until InitializeTableTools runs, so the
		/// grid help event handler checks for null.
		/// </summary>
		protected ToolToggleButtonViewModel tableHelpTool;
		protected ToolToggleButtonViewModel graphSettingsTool;
		protected ToolToggleButtonViewModel statisticsSettingsTool;
		protected ToolToggleButtonViewModel chartHelpTool;
		protected ToolToggleButtonViewModel chartPrintTool;
		protected ToolToggleButtonViewModel chartExportTool;
		/// <summary>
		/// One instance is added to all four toolbars, so checking it on any desktop opens the same
		/// export dialog, and the dialog's close callback unchecks it for all of them.
		/// </summary>
		protected ToolToggleButtonViewModel exportAndReportToolVM;
		protected UserControl graphAllInOne;
		protected UserControl graphChanByChan;
		private ExportAndReportVM exportAndReportVM;
		/// <summary>
		/// The copy-to-clipboard tools and ExportGraphAllInOneToPDF use this desktop item and
		/// graphsDesktopItem to select or render the chart views.
		/// </summary>
		private DesktopItem graphDesktopItem;
		private DesktopItem graphsDesktopItem;
		private DesktopItem statisticsDesktopItem;
		private ExportAndReportWrapper exportAndReportWrapper;

		/// <summary>
		/// Gets or sets action used to show message, that shows lot of pages.
		/// </summary>
		public Action<Action<object>, Action<object>> LotOfPagesAction
		{
			// Returns the stored callback; the first argument is run on a yes answer and the
			// second on a no, as the table print tool uses them.
			get
			{
				return lotOfPagesAction;
			}
			set
			{
				// The setter also forwards the value to the export wrapper, which exists only
				// after the constructor's dispatcher block has run, so the property can only be
				// set on a fully constructed controller.
				lotOfPagesAction = value;
				exportAndReportWrapper.LotOfPagesAction = value;
			}
		}

		/// <summary>
		/// Gets current view.
		/// </summary>
		public UserControl View { get; protected set; }

		/// <summary>
		/// Gets record model.
		/// </summary>
		public RecordModel RecordData { get; protected set; }

		/// <summary>
		/// Gets filter viewmodel.
		/// </summary>
		protected internal FilterViewModel FilterViewModel { get; protected set; }

		/// <summary>
		/// Gets or sets graphs controller.
		/// </summary>
		protected internal RecordDataGraphController RecordGraphController { protected get; set; }

		/// <summary>
		/// Gets statistics viewmodel.
		/// </summary>
		protected internal StatisticsViewModel StatisticsViewModel { get; protected set; }

		/// <summary>
		/// Gets datagrid viewmodel.
		/// </summary>
		protected internal DataGridViewModel DataGridViewModel { get; protected set; }

		/// <summary>
		/// Exception dialog
		/// </summary>
		public DialogOkDelegateParam IOExceptionDelegate;

		/// <summary>
		/// Licence restriction dialog
		/// </summary>
		public DialogOkDelegate LicenceRestrictionDelegate;

		/// <summary>
		/// Backing field for LotOfPagesAction; Dispose clears it by setting the property, which
		/// also clears the wrapper's copy.
		/// </summary>
		private Action<Action<object>, Action<object>> lotOfPagesAction;

		/// <summary>
		/// Initializes a new instance of the <see cref="RecordGUIController" /> class.
		/// </summary>
		/// <param name="recordData">Recorddata.</param>
		/// <param name="mainDispatcher">Dispatcher.</param>
		/// <param name="sourceName">Sourcename.</param>
		/// <param name="aVisionData">aVisionData.</param>
		/// <param name="exportToDbWrapper">exportToDbWrapper.</param>
		public RecordGUIController(RecordData recordData, 
			Dispatcher mainDispatcher, 
			string sourceName, 
			VisionDataModel.VisionDataModel aVisionData, 
			CommandStateProgressWrapper exportToDbWrapper,
			string dataFolderPath)
		{
			// Stored first because CreateDependentRecordModel and InitializeViewModels may already
			// need the dispatcher.
			this.mainDispatcher = mainDispatcher;

			// The subclass builds the record model; it must be set before InitializeViewModels,
			// since every viewmodel and GetRecordDescription read RecordData.
			RecordData = CreateDependentRecordModel(recordData, sourceName, aVisionData);

			InitializeViewModels();
			// RecordGraphController only exists after InitializeViewModels, so this assignment
			// cannot move above that call.
			RecordGraphController.GraphSettingsData.DataFolderPath = dataFolderPath;

			// Created before InitializeView because that method adds the desktops to this
			// viewmodel.
			desktopAndPanelViewModel = new DesktopAndPanelViewModel();

			// InitializeView also creates exportAndReportToolVM, which the dialog close callback
			// below unchecks.
			InitializeView();

			// The view and the dialog are built synchronously on the UI thread, so the constructor
			// returns only after View and the wrapper are set.
			mainDispatcher.Invoke(new Action(() =>
			{
				View = new DesktopAndPanelView { DataContext = desktopAndPanelViewModel };
				// The wrapper gets callbacks into this controller for IO errors, both PDF exports,
				// going to the channel view with an optional time range, and closing the dialog.
				exportAndReportWrapper = new ExportAndReportWrapper(
					RecordData,
					aVisionData,
					RecordGraphController,
					StatisticsViewModel,
					exportToDbWrapper,
					mainDispatcher,
					(ioExc) =>
					{
						IOException(ioExc);
					},
					() =>
					{
						ExportGraphAllInOneToPDF();
					},
					() =>
					{
						ExportGraphsByChanToPDF();
					},
					(from, to) =>
					{
						return GoToGraphsByChan(from, to);
					},
					() =>
					{
						// Closing the dialog unchecks the shared export toggle, hides the overlay
						// and returns the dialog to its menu, so the next opening starts at the
						// menu.
						exportAndReportToolVM.IsChecked = false;
						SetDialog(false);
						exportAndReportVM.GoToMenu();
					});
				// Built after the wrapper because it wraps it; the close callback above refers to
				// this field, which is set by the time that callback can run.
				exportAndReportVM = new ExportAndReportVM(exportAndReportWrapper);
				desktopAndPanelViewModel.DialogContent = new ExportAndReportView { DataContext = exportAndReportVM };
			}));
		}

		/// <summary>
		/// Subclasses return the record model for the given raw data; it becomes RecordData, which
		/// all viewmodels are built from.
		/// </summary>
		protected abstract RecordModel CreateDependentRecordModel(RecordData recordData, string sourceName, VisionDataModel.VisionDataModel aVisionData);

		/// <summary>
		/// Initialize all the viewmodels
		/// </summary>
		protected virtual void InitializeViewModels()
		{
			// The filter is created first because the grid, graph controller and statistics
			// viewmodels all take it in their constructors.
			FilterViewModel = new FilterViewModel(RecordData);
			// The filter calls back into ApplyFilter, which refreshes graphs, table and statistics
			// together.
			FilterViewModel.ApplyFilterDel = (aApplyFilterDelegateParams) =>
			{
				ApplyFilter(aApplyFilterDelegateParams);
			};

			// datagrid setup
			DataGridViewModel = new DataGridViewModel(RecordData, FilterViewModel, mainDispatcher);
			// Subscribed here although tableHelpTool is made later in InitializeView, which is why
			// the handler tolerates a null tool.
			DataGridViewModel.ChangeIsHelpVisibleEvent += DataGridViewModel_ChangeIsHelpVisibleEvent;

			// graphs setup
			RecordGraphController = new RecordDataGraphController(RecordData, FilterViewModel, mainDispatcher, GetRecordDescription());
			// Graph IO errors are passed to the public IOExceptionDelegate only when one is set,
			// and otherwise dropped.
			RecordGraphController.IOExceptionDelegate = (ioException) =>
			{
				if (IOExceptionDelegate != null)
				{
					IOExceptionDelegate(ioException);
				}
			};

			// statistics setup
			StatisticsViewModel = new StatisticsViewModel(RecordData, FilterViewModel, mainDispatcher);
			// Keeps the statistics settings toggle in step when the viewmodel changes settings
			// visibility itself.
			StatisticsViewModel.ChangeIsSettingsVisibleEvent += StatisticsViewModel_ChangeIsSettingsVisibleEvent;
		}

		/// <summary>
		/// Initialize view
		/// </summary>
		protected virtual void InitializeView()
		{
			// create export and report tool
			exportAndReportToolVM = new ToolToggleButtonViewModel(
				ResourceHelper.FindPathFromResources("RecIconBtnToolExport"),
				ResourceHelper.FindPathFromResources("RecIconBtnToolExportSel"),
				StrLocal.FixExportReportTooltip,
				(o) =>
				{
					SetDialog(false);
					exportAndReportVM.GoToMenu();
				},
				(o) =>
				{
					// Without a full version the licence dialog is shown and the export dialog
					// stays hidden.
					if (!(RecordData.IsFullVersion))
					{
						LicenceRestriction();
						return;
					}

					SetDialog(true);
				},
				true);

			// Each toolbar is filled here, off the dispatcher, before the desktops that take these
			// collections are built inside it.
			var tableTools = new ObservableCollection<ToolItemViewModel>();
			this.InitializeTableTools(tableTools);

			var graphAllInOneTools = new ObservableCollection<ToolItemViewModel>();
			var graphChanByChanTools = new ObservableCollection<ToolItemViewModel>();
			this.InitializeChartTools(graphAllInOneTools, graphChanByChanTools);

			var statisticsTools = new ObservableCollection<ToolItemViewModel>();
			this.InitializeStatisticTools(statisticsTools);

			// The views are created inside the dispatcher call because they are WPF controls.
			mainDispatcher.Invoke(new Action(() =>
			{
				string tableNormal = ResourceHelper.FindPathFromResources("RecIconBtnTable");
				string tableSel = ResourceHelper.FindPathFromResources("RecIconBtnTableSel");
				string chartNormal = ResourceHelper.FindPathFromResources("RecIconBtnChart");
				string chartSel = ResourceHelper.FindPathFromResources("RecIconBtnChartSel");
				string chartsNormal = ResourceHelper.FindPathFromResources("RecIconBtnCharts");
				string chartsSel = ResourceHelper.FindPathFromResources("RecIconBtnChartsSel");
				string statNormal = ResourceHelper.FindPathFromResources("RecIconBtnStat");
				string statSel = ResourceHelper.FindPathFromResources("RecIconBtnStatSel");

				// table
				var tableDeskItem = new DesktopItem(new DataGridView { DataContext = DataGridViewModel }, tableTools, tableNormal, tableSel, StrLocal.FixRecGUIHintDeskGeneral);

				// Stored in a field so Dispose can clear its DataContext and the copy and export
				// tools can reach it.
				graphAllInOne = new RecordDataGraphAllInOne { DataContext = RecordGraphController.AllInOneVM };
				// Each chart update reselects the all-in-one desktop through ChartUpdateHandler.
				RecordGraphController.AllInOneVM.OnChartUpdate = () =>
				{
					ChartUpdateHandler();
				};
				graphDesktopItem = new DesktopItem(
					graphAllInOne,
					graphAllInOneTools,
					chartNormal,
					chartSel,
					StrLocal.FixRecGUIHintBtnGraph);

				graphChanByChan = new RecordDataGraphChanByChan { DataContext = RecordGraphController.ChanByChanVM };
				graphsDesktopItem = new DesktopItem(
					graphChanByChan,
					graphChanByChanTools,
					chartsNormal,
					chartsSel,
					StrLocal.FixRecGUIHintBtnGraphByChannels);

				statisticsDesktopItem = new DesktopItem(new StatisticsView { DataContext = StatisticsViewModel }, statisticsTools, statNormal, statSel, StrLocal.FixRecGUIHintBtnStatistics);

				// The order of these calls fixes the desktop order: table, all-in-one chart,
				// channel charts, statistics.
				desktopAndPanelViewModel.AddDesktop(tableDeskItem);
				desktopAndPanelViewModel.AddDesktop(graphDesktopItem);
				desktopAndPanelViewModel.AddDesktop(graphsDesktopItem);
				desktopAndPanelViewModel.AddDesktop(statisticsDesktopItem);
			}));
		}

		/// <summary>
		/// Mirrors the grid help panel state on its toggle without running the toggle's callbacks
		/// from the user side.
		/// </summary>
		private void DataGridViewModel_ChangeIsHelpVisibleEvent(object sender, BoolChangeEventArgs e)
		{
			if (tableHelpTool != null)
				tableHelpTool.IsChecked = e.NewState;
		}

		private void StatisticsViewModel_ChangeIsSettingsVisibleEvent(object sender, BoolChangeEventArgs e)
		{
			if (statisticsSettingsTool != null)
				statisticsSettingsTool.IsChecked = e.NewState;
		}

		/// <summary>
		/// This handler and the two after it keep the all-in-one chart's settings, help and print
		/// toggles matched to what the chart viewmodel reports.
		/// </summary>
		private void AllInOneVM_ChangeIsSettingsVisibleEvent(object sender, BoolChangeEventArgs e)
		{
			if (graphSettingsTool != null)
				graphSettingsTool.IsChecked = e.NewState;
		}

		private void AllInOneVM_ChangeIsHelpVisibleEvent(object sender, BoolChangeEventArgs e)
		{
			if (chartHelpTool != null)
				chartHelpTool.IsChecked = e.NewState;
		}

		private void AllInOneVM_ChangeIsPrintVisibleEvent(object sender, BoolChangeEventArgs e)
		{
			if (chartPrintTool != null)
				chartPrintTool.IsChecked = e.NewState;
		}

		/// <summary>
		/// Finds the desktop showing the all-in-one chart; setting the selection to null first
		/// makes the next assignment a real change even when that desktop is already selected.
		/// </summary>
		private void ChartUpdateHandler()
		{
			DesktopItem item = desktopAndPanelViewModel.Destops.FirstOrDefault(o => o.CurrentContent is RecordDataGraphAllInOne);
			if (item != null)
			{
				desktopAndPanelViewModel.SelectedDeskop = null;
				desktopAndPanelViewModel.SelectedDeskop = item;
			}
		}

		/// <summary>
		/// Gets record description.
		/// </summary>
		/// <returns>String with decsription.</returns>
		public string GetRecordDescription()
		{
			// Reads the description of the wrapped raw record; it is also passed to the graph
			// controller and into both printed reports.
			return RecordData.RecordData.RecordInfo.Description;
		}

		/// <summary>
		/// Initializes tools for tabledatagrid.
		/// </summary>
		/// <param name="tableTools">Tools.</param>
		private void InitializeTableTools(ObservableCollection<ToolItemViewModel> tableTools)
		{
			string printNormal = ResourceHelper.FindPathFromResources("RecIconBtnToolPrint");
			string printSel = ResourceHelper.FindPathFromResources("RecIconBtnToolPrintSel");
			string helpNormal = ResourceHelper.FindPathFromResources("RecIconBtnToolHelp");
			string helpSel = ResourceHelper.FindPathFromResources("RecIconBtnToolHelpSel");

			// Printing is ignored while a filter is running, and large tables ask for confirmation
			// first.
			tableTools.Add(new ToolButtonViewModel(printNormal, printSel, StrLocal.FixRecGUIHintBtnPrint, (o) =>
						{
							if (FilterViewModel.IsFiltering)
								return;
							// Estimated page count is columns/5 (at least 1) times rows/40 in
							// integer division; for example 12 columns and 2000 rows give 2 * 50 =
							// 100 pages and print at once, while 30 columns and 20000 rows give 6
							// * 500 = 3000 pages and need confirmation.
							int count = (RecordData.FilteredRecordData.CountColumns < 5 ? 1 : (RecordData.FilteredRecordData.CountColumns / 5))
								* (RecordData.FilteredRecordData.CountRows / 40);
							if (count > 500)
							{
								// When the estimate is over 500 and no confirmation action is set,
								// nothing is printed.
								if (LotOfPagesAction != null)
								{
									// The hosted grid is hidden while the question is shown and
									// restored on either answer; a no answer also shows the filter
									// so the user can narrow the data.
									DataGridViewModel.WinFormsHidden = true;
									LotOfPagesAction((o1) => // yes
									{
										PrintTable();
										DataGridViewModel.WinFormsHidden = false;
									}, (o1) => // no
									{
										FilterViewModel.IsVisible = true;
										DataGridViewModel.WinFormsHidden = false;
									});
								}
							}
							else
							{
								PrintTable();
							}
						}));
			tableTools.Add(exportAndReportToolVM);

			// The first callback runs on uncheck and the second on check, so the toggle directly
			// opens and closes the grid help panel.
			tableHelpTool = new ToolToggleButtonViewModel(
				helpNormal,
				helpSel,
				StrLocal.FixRecGUIHintBtnHelp,
				(o) => // unchecked
				{
					DataGridViewModel.SetHelpPanel(false);
				},
				(o) => // checked
				{
					DataGridViewModel.SetHelpPanel(true);
				},
				true);
			tableTools.Add(tableHelpTool);
		}

		/// <summary>
		/// Builds a values report from the filtered data with device, file and time-range details,
		/// then shows it later through the dispatcher.
		/// </summary>
		private void PrintTable()
		{
			ReportValues reportManager = new ReportValues();
			reportManager.Import(
				StrLocal.FixRecGUIReportValuesTitle,
				new ParamsInfoRecord
				{
					DeviceNameVisible = true,
					DeviceNameValue = RecordData.PreparedRecordData.Header.Device.Description,
					DeviceSerialVisible = true,
					DeviceSerialValue = RecordData.PreparedRecordData.Header.Device.SerialNumber.ToString(),
					RecordFileNameVisible = RecordData.VisionData.ReportModel.ShowFileName,
					RecordFileNameValue = RecordData.SourceFileName,
					RecordDescriptionVisible = true,
					RecordDescriptionValue = GetRecordDescription(),
					RecordDateTimesVisible = true,
					RecordDateTimeStart = RecordData.FilteredRecordData.MinDateTime,
					RecordDateTimeEnd = RecordData.FilteredRecordData.MaxDateTime
				},
				RecordData.FilteredRecordData);

			// Queued so it runs after the current tool handler returns; Dispose follows Show in
			// the same action, so the report is released once Show returns.
			mainDispatcher.BeginInvoke((new Action(() =>
						{
							reportManager.Show();
							reportManager.Dispose();
						})));
		}

		/// <summary>
		/// Set winforms to visible(WindowsFormsHost can't be used with Modal Windows).
		/// </summary>
		/// <param name="hidden">Visibility.</param>
		public void SetWinFormsToHidden(bool hidden)
		{
			DataGridViewModel.WinFormsHidden = hidden;
		}

		private void InitializeChartTools(ObservableCollection<ToolItemViewModel> graphAllInOneTools, ObservableCollection<ToolItemViewModel> graphChanByChanTools)
		{
			string chartPartZoomAllNormal = ResourceHelper.FindPathFromResources("RecIconBtnChartPartZoomAll");
			string chartPartZoomAllSel = ResourceHelper.FindPathFromResources("RecIconBtnChartPartZoomAllSel");
			string chartPartPrintNormal = ResourceHelper.FindPathFromResources("RecIconBtnChartPartPrint");
			string chartPartPrintSel = ResourceHelper.FindPathFromResources("RecIconBtnChartPartPrintSel");
			string copyToClipboardNormal = ResourceHelper.FindPathFromResources("RecIconBtnCopyToClipboard");
			string copyToClipboardSel = ResourceHelper.FindPathFromResources("RecIconBtnCopyToClipboardSel");
			string chartPartRolloverNormal = ResourceHelper.FindPathFromResources("RecIconBtnChartPartRollover");
			string chartPartRolloverSel = ResourceHelper.FindPathFromResources("RecIconBtnChartPartRolloverSel");
			string chartPartSettingsNormal = ResourceHelper.FindPathFromResources("RecIconBtnChartPartSettings");
			string chartPartSettingsSel = ResourceHelper.FindPathFromResources("RecIconBtnChartPartSettingsSel");
			string chartPartHelpNormal = ResourceHelper.FindPathFromResources("RecIconBtnChartPartHelp");
			string chartPartHelpSel = ResourceHelper.FindPathFromResources("RecIconBtnChartPartHelpSel");

			// Zoom, print, copy, rollover, settings and help tools go on the all-in-one toolbar;
			// the channel toolbar reuses the zoom and copy icons and shares the rollover toggle
			// instance.
			var graphZoomTool = new ToolButtonViewModel(chartPartZoomAllNormal, chartPartZoomAllSel, StrLocal.FixRecGUIHintBtnZoomShowAll, (o) =>
			{
				RecordGraphController.AllInOneVM.ZoomShowAll();
			});
			graphAllInOneTools.Add(graphZoomTool);

			// Both uncheck and check call Print, so each click on the toggle prints; only the
			// checked path is gated by the licence.
			chartPrintTool = new ToolToggleButtonViewModel(chartPartPrintNormal, chartPartPrintSel, StrLocal.FixRecGUIHintBtnPrint, (o) =>
			{
				RecordGraphController.AllInOneVM.Print();
			}, (o) =>
			{
				if (!(RecordData.IsFullVersion))
				{
					LicenceRestriction();
					// Without a full version the toggle is unchecked again, so it does not stay
					// pressed.
					chartPrintTool.IsChecked = false;
					return;
				}

				RecordGraphController.AllInOneVM.Print();
			}, true);
			RecordGraphController.AllInOneVM.ChangeIsPrintVisibleEvent += AllInOneVM_ChangeIsPrintVisibleEvent;
			graphAllInOneTools.Add(chartPrintTool);

			var copyToClipboardTool = new ToolButtonViewModel(copyToClipboardNormal, copyToClipboardSel, StrLocal.CopyToClipboard, (o) =>
			{
				// copy part
				Visibility vis = RecordGraphController.AllInOneVM.OptionsVisibility;
				// Chart options are collapsed so they do not appear in the image, and restored
				// afterwards.
				RecordGraphController.AllInOneVM.OptionsVisibility = Visibility.Collapsed;
				// Waiting on an empty idle-priority operation lets pending layout and render work
				// run, so the collapsed options are gone before rendering.
				mainDispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() => { })).Wait();
				// At 96 DPI the bitmap's pixel size equals the control's layout size, truncated to
				// whole pixels; for example 812.6 by 400.2 gives 812 by 400.
				RenderTargetBitmap bmp = new RenderTargetBitmap((int)(graphDesktopItem.CurrentContent.ActualWidth), (int)(graphDesktopItem.CurrentContent.ActualHeight), 96, 96, PixelFormats.Default);
				bmp.Render(graphDesktopItem.CurrentContent);
				Clipboard.SetImage(bmp);
				RecordGraphController.AllInOneVM.OptionsVisibility = vis;
			});
			graphAllInOneTools.Add(copyToClipboardTool);

			graphAllInOneTools.Add(exportAndReportToolVM);

			// One rollover toggle is added to both chart toolbars, so its state and the shared
			// IsRolloverVisible setting stay the same across both views.
			var graphRolloverTool = new ToolToggleButtonViewModel(chartPartRolloverNormal, chartPartRolloverSel, StrLocal.FixRecGUIHintBtnCursors, (o) =>
			{
				RecordGraphController.GraphSettingsData.IsRolloverVisible = false;
			}, (o) =>
			{
				RecordGraphController.GraphSettingsData.IsRolloverVisible = true;
			}, false);
			graphAllInOneTools.Add(graphRolloverTool);

			graphSettingsTool = new ToolToggleButtonViewModel(chartPartSettingsNormal, chartPartSettingsSel, StrLocal.FixRecGUIHintBtnSettings, (o) =>
			{
				RecordGraphController.AllInOneVM.HideGraphSettings();
			}, (o) =>
			{
				RecordGraphController.AllInOneVM.ShowGraphSettings();
			}, true);
			RecordGraphController.AllInOneVM.ChangeIsSettingsVisibleEvent += AllInOneVM_ChangeIsSettingsVisibleEvent;
			graphAllInOneTools.Add(graphSettingsTool);

			chartHelpTool = new ToolToggleButtonViewModel(chartPartHelpNormal, chartPartHelpSel, StrLocal.FixRecGUIHintBtnHelp, (o) =>
			{
				RecordGraphController.AllInOneVM.HideHelp();
			}, (o) =>
			{
				RecordGraphController.AllInOneVM.ShowHelp();
			}, true);
			RecordGraphController.AllInOneVM.ChangeIsHelpVisibleEvent += AllInOneVM_ChangeIsHelpVisibleEvent;
			graphAllInOneTools.Add(chartHelpTool);

			var graphChanByChanZoomTool = new ToolButtonViewModel(chartPartZoomAllNormal, chartPartZoomAllSel, StrLocal.FixRecGUIHintBtnZoomShowAll, (o) =>
			{
				RecordGraphController.ChanByChanVM.ZoomShowAll();
			});
			graphChanByChanTools.Add(graphChanByChanZoomTool);

			graphChanByChanTools.Add(new ToolButtonViewModel(chartPartPrintNormal, chartPartPrintSel, StrLocal.FixRecGUIHintBtnPrint, (o) =>
			{
				if (!(RecordData.IsFullVersion))
				{
					LicenceRestriction();
					return;
				}

				// The channel view is printed from its control, passed in so the viewmodel can
				// render it.
				RecordGraphController.ChanByChanVM.Print(graphChanByChan);
			}));

			var graphChanByChanCopyToClipboardTool = new ToolButtonViewModel(copyToClipboardNormal, copyToClipboardSel, StrLocal.CopyToClipboard, (o) =>
			{
				// copy part
				RenderTargetBitmap bmp = new RenderTargetBitmap((int)(graphsDesktopItem.CurrentContent.ActualWidth), (int)(graphsDesktopItem.CurrentContent.ActualHeight), 96, 96, PixelFormats.Default);
				bmp.Render(graphsDesktopItem.CurrentContent);
				Clipboard.SetImage(bmp);
			});
			graphChanByChanTools.Add(graphChanByChanCopyToClipboardTool);

			graphChanByChanTools.Add(exportAndReportToolVM);

			graphChanByChanTools.Add(graphRolloverTool);
		}

		private void InitializeStatisticTools(ObservableCollection<ToolItemViewModel> statisticsTools)
		{
			string printNormal = ResourceHelper.FindPathFromResources("RecIconBtnStatPrint");
			string printSel = ResourceHelper.FindPathFromResources("RecIconBtnStatPrintSel");
			string settingsNormal = ResourceHelper.FindPathFromResources("RecIconBtnStatSettings");
			string settingsSel = ResourceHelper.FindPathFromResources("RecIconBtnStatSettingsSel");
			string copyToClipboardNormal = ResourceHelper.FindPathFromResources("RecIconBtnCopyToClipboard");
			string copyToClipboardSel = ResourceHelper.FindPathFromResources("RecIconBtnCopyToClipboardSel");

			// Builds a statistics report with the same header details as the table report and
			// snapshots the analog and binary channel lists with ToList.
			statisticsTools.Add(new ToolButtonViewModel(printNormal, printSel, StrLocal.FixRecGUIHintBtnPrint, (o) =>
			{
				ReportStats reportStatsManager = new ReportStats();
				reportStatsManager.Import(
					StrLocal.FixRecGUIReportStatisticsTitle,
					new ParamsInfoRecord
					{
						DeviceNameVisible = true,
						DeviceNameValue = RecordData.PreparedRecordData.Header.Device.Description,
						DeviceSerialVisible = true,
						DeviceSerialValue = RecordData.PreparedRecordData.Header.Device.SerialNumber.ToString(),
						RecordFileNameVisible = RecordData.VisionData.ReportModel.ShowFileName,
						RecordFileNameValue = RecordData.SourceFileName,
						RecordDescriptionVisible = true,
						RecordDescriptionValue = GetRecordDescription(),
						RecordDateTimesVisible = true,
						RecordDateTimeStart = RecordData.FilteredRecordData.MinDateTime,
						RecordDateTimeEnd = RecordData.FilteredRecordData.MaxDateTime
					},
					StatisticsViewModel.AnalogChannels.ToList(),
					StatisticsViewModel.BinaryChannels.ToList());

				// Show and Dispose are queued together so the report is released once Show
				// returns.
				mainDispatcher.BeginInvoke(new Action(() =>
				{
					reportStatsManager.Show();
					reportStatsManager.Dispose();
				}));
			}));

			var statisticsCopyToClipboardTool = new ToolButtonViewModel(copyToClipboardNormal, copyToClipboardSel, StrLocal.CopyToClipboard, (o) =>
			{
				// copy part
				RenderTargetBitmap bmp = new RenderTargetBitmap((int)(statisticsDesktopItem.CurrentContent.ActualWidth), (int)(statisticsDesktopItem.CurrentContent.ActualHeight), 96, 96, PixelFormats.Default);
				bmp.Render(statisticsDesktopItem.CurrentContent);
				Clipboard.SetImage(bmp);
			});
			statisticsTools.Add(statisticsCopyToClipboardTool);

			statisticsTools.Add(exportAndReportToolVM);

			// Unchecking hides and checking shows the statistics settings; the viewmodel's own
			// changes flow back through StatisticsViewModel_ChangeIsSettingsVisibleEvent.
			statisticsSettingsTool = new ToolToggleButtonViewModel(settingsNormal, settingsSel, StrLocal.FixRecGUIHintBtnSettings, (o) =>
				{
					StatisticsViewModel.IsSettingsVisible = false;
				}, (o) =>
				{
					StatisticsViewModel.IsSettingsVisible = true;
				}, true);
			statisticsTools.Add(statisticsSettingsTool);
		}

        /// <summary>
        /// Set dialog visibility
        /// </summary>
        /// <param name="isVisible">New value.</param>
        private void SetDialog(bool isVisible)
        {
            // show export and report tool
            desktopAndPanelViewModel.IsDialogVisible = isVisible;
            // The hosted grid is hidden whenever the dialog shows and restored when it closes, as
            // in SetWinFormsToHidden.
            DataGridViewModel.WinFormsHidden = isVisible;
        }

		private void ExportGraphAllInOneToPDF()
		{
			// Selects the all-in-one desktop and waits for idle so its chart is laid out before
			// the export.
			desktopAndPanelViewModel.SelectedDeskop = graphDesktopItem;
			mainDispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() => { })).Wait();
			RecordGraphController.AllInOneVM.ExportToPdf();
			SetDialog(false);
			// After export the dialog is closed and the shared export toggle unchecked, for every
			// desktop at once.
			exportAndReportToolVM.IsChecked = false;
		}

		private void ExportGraphsByChanToPDF()
		{
			// GoToGraphsByChan selects and prepares the channel view and returns the control that
			// is exported.
			RecordGraphController.ChanByChanVM.ExportToPdf(GoToGraphsByChan());
		}

		private UserControl GoToGraphsByChan(DateTime? from = default(DateTime?), DateTime? to = default(DateTime?))
		{
			desktopAndPanelViewModel.SelectedDeskop = graphsDesktopItem;
			// Zoom applies only when both bounds are given; the PDF export call passes neither, so
			// the current zoom is kept.
			if (from != null && to != null)
				RecordGraphController.ChanByChanVM.ZoomTo((DateTime)from, (DateTime)to, 2);
			foreach (var item in RecordGraphController.ChanByChanVM.GraphItems)
			{
				// Every channel graph is made visible with a fixed 320-unit height before the idle
				// wait, so the returned control is laid out with all channels.
				item.IsVisible = true;
				item.ItemHeight = 320;
			}
			mainDispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() => { })).Wait();
			return graphChanByChan;
		}

		/// <summary>
		/// Applys filter on records data.
		/// </summary>
		/// <param name="aApplyFilterDelegateParams">Filter parameters.</param>
		internal void ApplyFilter(FilterModel aApplyFilterDelegateParams)
		{
			// Both chart views are zoomed to the filter's time range before the record is
			// refiltered; the grid and statistics reload afterwards because they read the new
			// filtered data.
			RecordGraphController.AllInOneVM.ZoomTo(aApplyFilterDelegateParams.DateTimeFilter.From, aApplyFilterDelegateParams.DateTimeFilter.To);
			RecordGraphController.ChanByChanVM.ZoomTo(aApplyFilterDelegateParams.DateTimeFilter.From, aApplyFilterDelegateParams.DateTimeFilter.To);
			RecordData.SetFilteredRecordDataByFilter(aApplyFilterDelegateParams);
			DataGridViewModel.Load();
			StatisticsViewModel.Load();
		}

		/// <summary>
		/// Show restriction dialog
		/// </summary>
		internal void LicenceRestriction()
		{
			// The hosted grid is hidden only when a licence dialog will actually be shown.
			if (LicenceRestrictionDelegate != null)
			{
				DataGridViewModel.WinFormsHidden = true;
				LicenceRestrictionDelegate();
			}
		}

		/// <summary>
		/// Show exception dialog
		/// </summary>
		/// <param name="ioExc"> exception.</param>
		internal void IOException(IOException ioExc)
		{
			if (IOExceptionDelegate != null)
			{
				DataGridViewModel.WinFormsHidden = true;
				// Only the exception message is passed to the dialog delegate.
				IOExceptionDelegate(ioExc.Message);
			}
		}

		/// <summary>
		/// Dispose all data
		/// </summary>
		public virtual void Dispose()
		{
			// Graph controller, statistics, grid and filter are released and nulled first, then
			// the view, panel, record model and chart controls.
			if (RecordGraphController != null)
			{
				if (RecordGraphController.AllInOneVM != null)
				{
					RecordGraphController.AllInOneVM.ChangeIsSettingsVisibleEvent -= AllInOneVM_ChangeIsSettingsVisibleEvent;
				}
				RecordGraphController.Dispose();
				RecordGraphController = null;
			}
			if (StatisticsViewModel != null)
			{
				StatisticsViewModel.ChangeIsSettingsVisibleEvent -= StatisticsViewModel_ChangeIsSettingsVisibleEvent;
				StatisticsViewModel.Dispose();
				StatisticsViewModel = null;
			}
			if (DataGridViewModel != null)
			{
				// The grid viewmodel is disposed on the UI thread; the property is nulled even
				// when it was already null.
				mainDispatcher.Invoke(new Action(() =>
					{
						DataGridViewModel.Dispose();
					}));
			}
			DataGridViewModel = null;

			FilterViewModel = null;

			// The DataContext is cleared on the UI thread before the reference is dropped, so the
			// view no longer holds the panel viewmodel.
			mainDispatcher.Invoke(new Action(() =>
			{
				View.DataContext = null;
			}));
			View = null;

			if (desktopAndPanelViewModel != null)
			{
				desktopAndPanelViewModel.Dispose();
				desktopAndPanelViewModel = null;
			}

			// The record model is disposed last among the viewmodels' data, after everything built
			// from it has been released.
			if (RecordData != null)
			{
				RecordData.Dispose();
			}
			RecordData = null;

			View = null;
			// Both chart controls are detached from their viewmodels on the UI thread; this
			// assumes InitializeView created them.
			mainDispatcher.Invoke(new Action(() =>
			{
				graphAllInOne.DataContext = null;
				graphChanByChan.DataContext = null;
			}));
			graphAllInOne = null;
			graphChanByChan = null;

			graphSettingsTool = null;
			statisticsSettingsTool = null;
			// Setting the property also clears the wrapper's copy of the action.
			LotOfPagesAction = null;
		}
	}
}

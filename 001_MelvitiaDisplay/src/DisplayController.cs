/*
 * Builds the display's two desktops, a general view and a graph view, wires their view models to
 * each other and to toolbar buttons, and exposes the result as one View. The constructor creates
 * DisplayModel, SettingsViewModel, GraphViewModel and GeneralViewModel; NewDisplayData,
 * NewMinMaxTimeMarks and SetSpecialSettings later forward into GeneralViewModel. User actions
 * inside GeneralViewModel reach outside handlers through the public delegate fields and
 * LogMessageEvent. A BackgroundWorker calls GeneralViewModel.Refresh about once a second until
 * Dispose sets timerStop, and isDisposed blocks most forwarding after disposal.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows.Threading;
using Melvitia.CommService.Common;
using Melvitia.Configuration.Types;
using Melvitia.Display.Views;
using Melvitia.Display.Views.Graphs;
using Melvitia.GUICompoment.GUICompomentBasic.DesktopAndPanel;
using Melvitia.ServiceUtils.EventHandlers;
using Melvitia.Turtle.ControlLibrary.Helpers;
using Melvitia.Types;
using Melvitia.VisionDataModel;
using System.Collections.ObjectModel;
using Melvitia.Display.Models;
using Melvitia.Display.ViewModels;
using Melvitia.Display.ViewModels.Graphs;
using System.Windows.Controls;
using Melvitia.Display.Resources;
using Melvitia.Utils.ConvertUtils;

namespace Melvitia.Display
{
    /// <summary>
    /// Owns the view models and the refresh worker; Dispose or the finalizer must run for the
    /// worker loop to stop restarting itself.
    /// </summary>
    public class DisplayController : IDisposable
    {
        #region Delegate

        /// <summary>
        /// Deactivate memory alarm
        /// </summary>
        public EventHandler<DeviceEventArgs> DeactivateMemoryAlarmDelegate;
        /// <summary>
        /// Mute
        /// </summary>
        public EventHandler<DeviceEventArgs> MuteDelegate;
        /// <summary>
        /// Zmaže minimálna a maximálna hodnota
        /// </summary>
        public EventHandler<EraseMinMaxValuesEventArgs> EraseMinMaxValuesDelegate;

        /// <summary>
        /// Called when GeneralViewModel invokes its delegate of the same name; the controller only
        /// passes the call through, so this can be assigned at any time after construction.
        /// </summary>
        public EventHandler<DeviceEventArgs> RefreshMinMaxTimeMarkDelegate;

        #endregion Delegate
        #region Event

        /// <summary>
        /// Udalost vyvolana pri vzniku spravy
        /// </summary>
        public event LogMessageEventHandler LogMessageEvent;
        #endregion Event
        #region public property

        /// <summary>
        /// Viev
        /// </summary>
        public UserControl View { get; private set; }

        /// <summary>
        /// Datový mode displeje
        /// </summary>
        public DisplayModel DisplayModel { get; private set; }

        /// <summary>
        /// Nastavenie displeja
        /// </summary>
        public DisplaySettingsModel DisplaySettings { get; set; }

        /// <summary>
        /// Data kalibratora
        /// </summary>
        public VisionDataModel.VisionDataModel VisionData { get; private set; }
        /// <summary>
        /// ViewModel grafu.
        /// </summary>
        internal GraphViewModel GraphViewModel { get; set; }
        /// <summary>
        /// ViewModel generálu.
        /// </summary>
        internal Display.ViewModels.GeneralViewModel GeneralViewModel { get; set; }
        /// <summary>
        ///  ViewModel settings
        /// </summary>
        public SettingsViewModel SettingsViewModel { get; private set; }
        #endregion
        #region private property

        /// <summary>
        /// Dispatcher pre GUI
        /// </summary>
        private Dispatcher mainDispatcher;

        /// <summary>
        /// Tool "Min/max" values
        /// </summary>
        private ToolToggleButtonViewModel minMaxValuesTool;

        /// <summary>
        /// Vlákno timera
        /// </summary>
        private BackgroundWorker timer;

        /// <summary>
        /// Značka ukončenia vlákna
        /// </summary>
        private bool timerStop;

        /// <summary>
        /// Last time
        /// </summary>
        private DateTime lastTime;
        #endregion 

        #region Public methods

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="aMainDispatcher">Dispatcher pre GUI</param>
        /// <param name="displaySettings">Nastavenia displeja</param>
        public DisplayController(Dispatcher aMainDispatcher, DisplaySettingsModel displaySettings, VisionDataModel.VisionDataModel aVisionData)
        {                     
            #region Log data

            // VisionData is read again by TimerDoWork and NewDisplayData for ProgramCulture, so it
            // must be set before the worker starts at the end of the constructor.
            VisionData = aVisionData;
            // The same DisplayModel instance is passed to both GraphViewModel and GeneralViewModel
            // built below.
            DisplayModel = new DisplayModel(aVisionData, displaySettings.IsCustom);

            #endregion

            // dispatcher pre GUI
            mainDispatcher = aMainDispatcher;

            // nastavenia displeja
            DisplaySettings = displaySettings;

            #region View from repository

            // Sets the SciChart runtime license before the graph view model and graph view are
            // built.
            Abt.Controls.SciChart.Visuals.SciChartSurface.SetRuntimeLicenseKey(@"YOUR_SCICHART_RUNTIME_LICENSE_KEY");

            // View model on settings 
            SettingsViewModel = new SettingsViewModel(displaySettings);

            #region Desktops

            // Desktop application
            DesktopAndPanelViewModel desktopAndPanelViewModel = new DesktopAndPanelViewModel();

            #region GraphViewModel

            ////viewmodel graph
            GraphViewModel = new GraphViewModel(mainDispatcher, DisplayModel, SettingsViewModel);
            ////view graph
            GraphView graphView = new GraphView();
            
            // dáme someDataContext.
            graphView.DataContext = GraphViewModel.AllInOneVM;

            #endregion
            #region GeneralView

            ////viewmodel display  
            GeneralViewModel = new Display.ViewModels.GeneralViewModel(mainDispatcher, DisplaySettings, DisplayModel,GraphViewModel,SettingsViewModel );
            // Re-raises log messages from GeneralViewModel as this controller's own event, keeping
            // the original sender; with no subscriber the message is dropped.
            GeneralViewModel.LogMessageEvent += (object sender, LogMessageEventArgs e) =>
            {
                // The null check runs when the message arrives, as do the null checks in the
                // delegate forwards below, so handlers attached after construction still receive
                // calls.
                if (LogMessageEvent != null)
                    LogMessageEvent(sender, e);
            };
            ////view display
            GeneralView generalView = new GeneralView();
            // dáme someDataContext.
            generalView.DataContext = GeneralViewModel;

            // Memory alarm deactivate
            GeneralViewModel.DeactivateMemoryAlarmDelegate = delegate(object sender, DeviceEventArgs e) { if (DeactivateMemoryAlarmDelegate != null)
                                                                                                           DeactivateMemoryAlarmDelegate(sender, e); };
            // Mute
            GeneralViewModel.MuteDelegate = delegate(object sender, DeviceEventArgs e) { if (MuteDelegate != null)
                                                                                            MuteDelegate(sender, e); };
            // Refresh min max time marks
            GeneralViewModel.RefreshMinMaxTimeMarkDelegate = delegate(object sender, DeviceEventArgs e) { if (RefreshMinMaxTimeMarkDelegate != null)
                                                                                                             RefreshMinMaxTimeMarkDelegate(sender, e); };
            // Zmaže minimálna a maximálna hodnota
            GeneralViewModel.EraseMinMaxValuesDelegate = delegate(object sender, EraseMinMaxValuesEventArgs e) { if (EraseMinMaxValuesDelegate != null)
                                                                                                                    EraseMinMaxValuesDelegate(sender, e); };
            #endregion

            #region Find path icon

            // Toogle tools
            string minMaxPath = ResourceHelper.FindPathFromResources("DispIconBtnMinMax");
            // Each tool has a normal icon and a selected icon, looked up by resource key; each
            // pair is passed together to one button view model below.
            string minMaxSelPath = ResourceHelper.FindPathFromResources("DispIconBtnMinMaxSel");
            string tilesPath = ResourceHelper.FindPathFromResources("DispIconBtnTiles");
            string tilesSelPath = ResourceHelper.FindPathFromResources("DispIconBtnTilesSel");
            string linesPath = ResourceHelper.FindPathFromResources("DispIconBtnLines");
            string linesSelPath = ResourceHelper.FindPathFromResources("DispIconBtnLinesSel");
            string chartsPath = ResourceHelper.FindPathFromResources("DispIconBtnCharts");
            string chartsSelPath = ResourceHelper.FindPathFromResources("DispIconBtnChartsSel");
            string toolSettingsPath = ResourceHelper.FindPathFromResources("DispIconBtnSettings");
            string toolSettingsSelPath = ResourceHelper.FindPathFromResources("DispIconBtnSettingsSel");

            // Common Tools
            string desktopPath = ResourceHelper.FindPathFromResources("DispIconBtn");
            // These two pairs are the icons of the desktop tabs themselves, not of toolbar
            // buttons.
            string desktopSelPath = ResourceHelper.FindPathFromResources("DispIconBtnSel");
            string graphDesktopPath = ResourceHelper.FindPathFromResources("DispIconBtnChart");
            string graphDesktopSelPath = ResourceHelper.FindPathFromResources("DispIconBtnChartSel");

            #endregion Find path icon

            #region Desktop general

            // Tools for general widow
            ObservableCollection<ToolItemViewModel> generalTools = new ObservableCollection<ToolItemViewModel>();

            // Display variables
            minMaxValuesTool = new ToolToggleButtonViewModel(minMaxPath, minMaxSelPath, StrLocal.IconHint1,
                o => { GeneralViewModel.IsMinMaxValuesView = false; },
                o => { GeneralViewModel.IsMinMaxValuesView = true; }, false);

            // Display variables
            GeneralViewModel.ChangeIsMinMaxValuesViewEvent += (sender, e) =>
            {
                // Keeps the toggle's checked state in step when GeneralViewModel changes
                // IsMinMaxValuesView on its own, so the button matches the view.
                if(minMaxValuesTool != null)
                    minMaxValuesTool.IsChecked = e.NewState;
            };

            generalTools.Add(minMaxValuesTool);

            // Tiles, lines and charts are plain buttons with no checked state; each click calls
            // one GeneralViewModel layout method.
            generalTools.Add(new ToolButtonViewModel(tilesPath, tilesSelPath,StrLocal.IconHint2,
                o => { GeneralViewModel.SetDashBoardTiles(); }));

            generalTools.Add(new ToolButtonViewModel(linesPath, linesSelPath, StrLocal.IconHint3,
                o => { GeneralViewModel.SetDashBoardLines(); }));

            generalTools.Add(new ToolButtonViewModel(chartsPath, chartsSelPath, StrLocal.IconHint4,
                o => { GeneralViewModel.SetDashBoardGraphs(); }));

            // Turning settings on shows them in both the general and the graph view and reloads
            // SettingsViewModel's values; turning them off hides both without a reload.
            ToolToggleButtonViewModel toolSettings = new ToolToggleButtonViewModel(toolSettingsPath, toolSettingsSelPath,StrLocal.IconHint5,
                o => { GeneralViewModel.IsSettingsVisible = false; GraphViewModel.AllInOneVM.IsSettingsVisible = false;},
                o =>
                {
                    GeneralViewModel.IsSettingsVisible = true;
                    GraphViewModel.AllInOneVM.IsSettingsVisible = true;
                    SettingsViewModel.RefreshValues();
                }
                , true);
            // Mirrors settings visibility changes made by GeneralViewModel back onto the toggle.
            GeneralViewModel.ChangeIsSettingsVisibleEvent += (sender, e) =>
            {
                if (toolSettings != null)
                    toolSettings.IsChecked = e.NewState;
            };
            generalTools.Add(toolSettings);

            // The graph desktop gets only the settings toggle, and it is the same instance as in
            // generalTools, so its checked state is shared by both desktops.
            ObservableCollection<ToolItemViewModel> tempTools = new ObservableCollection<ToolItemViewModel>(); 
            tempTools.Add(toolSettings);

            // Each desktop pairs its view with its tool list, its tab icons and its hint text.
            DesktopItem desktop = new DesktopItem(generalView, generalTools, desktopPath, desktopSelPath, StrLocal.IconHint6);
            DesktopItem graphDesktop = new DesktopItem(graphView, tempTools, graphDesktopPath, graphDesktopSelPath, StrLocal.IconHint7);

            #endregion

            // Add tool to desktopAndPanelViewModel
            desktopAndPanelViewModel.AddDesktop(desktop);
            desktopAndPanelViewModel.AddDesktop(graphDesktop);

            // View + Add DataContext
            View = new DesktopAndPanelView{DataContext = desktopAndPanelViewModel};
            // Subscribed before the initial selection below, so any event raised by setting
            // SelectedDeskop also reaches the handler.
            desktopAndPanelViewModel.ChangeSelectedDesktopEvent += desktopAndPanelViewModel_ChangeSelectedDesktopEvent;
            // Restores the desktop saved in the settings; any other DisplayViewState value selects
            // nothing here.
            if (displaySettings.DisplayViewState == DisplayViewEnum.general )
            {
                desktopAndPanelViewModel.SelectedDeskop = desktop;
            }
            else if (displaySettings.DisplayViewState == DisplayViewEnum.grahp)
            {
                desktopAndPanelViewModel.SelectedDeskop = graphDesktop;
            }

            #endregion


            #endregion View from repository

            // Nastavenie tread pre cas zobrazenia
            lastTime = DateTime.Now;
            // timerStop is cleared and lastTime set before the first RunWorkerAsync, so the first
            // refresh pass starts at once.
            timerStop = false;
            timer = new BackgroundWorker();
            timer.DoWork += TimerDoWork;
            timer.RunWorkerCompleted += TimerRunWorkerCompleted;
            timer.RunWorkerAsync();
        }

        /// <summary>
        /// Saves which desktop is selected into DisplaySettings, the same value the constructor
        /// reads to restore the selection; content of any other type leaves the setting unchanged.
        /// </summary>
        private void desktopAndPanelViewModel_ChangeSelectedDesktopEvent(object sender, DesktopAndPanelViewModel.SelectedDesktopEventArgs e)
        {
            // General view
            if (e.SelectedDesktop.CurrentContent is GeneralView)
            {
                DisplaySettings.DisplayViewState = DisplayViewEnum.general;
            }
            // Graph view 
            else if (e.SelectedDesktop.CurrentContent is GraphView)
            {
                DisplaySettings.DisplayViewState = DisplayViewEnum.grahp;
            }
        }

        /// <summary>
        /// Runs on a worker thread, so the program culture is applied here for any
        /// culture-dependent work Refresh does.
        /// </summary>
        private void TimerDoWork(object sender, DoWorkEventArgs e)
        {
            // Kultúra
            Thread.CurrentThread.CurrentCulture = VisionData.ProgramCulture;
            Thread.CurrentThread.CurrentUICulture = VisionData.ProgramCulture;
            // After disposal the pass does nothing and completes at once, and the completed
            // handler then sees timerStop and disposes the worker.
            if (!isDisposed)
            {
                GeneralViewModel.Refresh();
                // Waits until 990 ms have passed since lastTime, counting Refresh's own time; if
                // Refresh takes 300 ms the loop sleeps about 700 ms, giving roughly one pass per
                // second, while a Refresh longer than 990 ms skips the wait.
                while ((DateTime.Now - lastTime).TotalMilliseconds < 990.0 && !timerStop)
                {
                    // Short sleeps let a Dispose end the wait within about 100 ms.
                    Thread.Sleep(100);
                }
            }
        }

        /// <summary>
        /// Event for create new second for GUI
        /// </summary>
        private void TimerRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Chains the next pass; lastTime is reset here, so each pass is timed from the end of
            // the previous one.
            if (!timerStop)
            {
                lastTime = DateTime.Now;
                timer.RunWorkerAsync();
            }
            else
            {
                // Once stopped, the worker disposes itself instead of starting another pass.
                timer.Dispose();
            }
        }

        /// <summary>
        /// Nove data pre View
        /// </summary>
        /// <param name="configuration"></param>
        /// <param name="currentMeasuredData"></param>
        /// <param name="valuePCTime"></param>
        public void NewDisplayData(Configuration.Types.Configuration configuration, IReadCurrentMeasuredResponseData currentMeasuredData, DateTime valuePCTime)
        {
            // Kultúra
            Thread.CurrentThread.CurrentCulture = VisionData.ProgramCulture;
            // Applies the program culture to the calling thread before forwarding.
            Thread.CurrentThread.CurrentUICulture = VisionData.ProgramCulture;
            // Data arriving after Dispose is dropped.
            if (!isDisposed)
            {
                GeneralViewModel.NewDisplayData(configuration, currentMeasuredData, valuePCTime);
            }
        }

        /// <summary>
        /// Nové 16 min and max časových značiek
        /// </summary>
        /// <param name="deviceSN">Sériové číslo zariadenia</param>
        /// <param name="data">Data</param>
        public void NewMinMaxTimeMarks(int deviceSN, byte[] data)
        {
            // This model is created for every call, whatever the data length; channels not filled
            // below keep the values its constructor gives them.
            MinMaxTimeMarksDeviceModel minMaxTimeMarksDevice = new MinMaxTimeMarksDeviceModel(17);

            // A 192-byte block holds three 64-byte sections of sixteen 4-byte values: reset times,
            // then max times, then min times. For i = 2 the offsets are 8, 72 and 136.
            if (data.Length == 192)// 16
            {
                for (int i = 0; i < 16; i++)
                {
                    DateTime resetTime = DateTimeUtils.BytesToDateTime(data, i * 4);
                    DateTime maxTime = DateTimeUtils.BytesToDateTime(data, i * 4 + 64);
                    DateTime minTime = DateTimeUtils.BytesToDateTime(data, i * 4 + 128);
                    // Channels are numbered from 1, so i = 0 updates channel 1.
                    minMaxTimeMarksDevice.UpdateMinMaxMarksValueChannel(i+1, resetTime, minTime, maxTime);
                }
            }
            else if(data.Length == 320)
            {
                // A 320-byte block is read at the same offsets, but the second section is taken as
                // min times and the third as max times; bytes from offset 192 onward are not read.
                for (int i = 0; i < 16; i++)
                {
                    DateTime resetTime = DateTimeUtils.BytesToDateTime(data, i * 4);
                    DateTime minTime = DateTimeUtils.BytesToDateTime(data, i * 4 + 64);
                    DateTime maxTime = DateTimeUtils.BytesToDateTime(data, i * 4 + 128);
                    minMaxTimeMarksDevice.UpdateMinMaxMarksValueChannel(i+1, resetTime, minTime, maxTime);
                }
            }

            // With any other length no channel is updated, and the model is still passed on unless
            // the controller is disposed.
            if (!isDisposed)
            {
                GeneralViewModel.NewMinMaxTimeMarks(deviceSN, minMaxTimeMarksDevice);
            }
        }

        /// <summary>
        /// Změna teplotních jednotek a kompenzace teploty
        /// </summary>
        /// <param name="tempUnitAndCompQuantitySettings">Přijatá data.</param>
        /// <param name="devType">Devtype zařízení.</param>
        public void SetSpecialSettings(DevType devType, TempUnitAndCompQuantitySettings tempUnitAndCompQuantitySettings)
        {
            // Unlike the other entry points, this one forwards without checking isDisposed.
            GeneralViewModel.SetSpecialSettings(devType, tempUnitAndCompQuantitySettings);
        }

        #region finalizace

        #region Dispose pattern

        /// <summary>
        /// True, if object disposed
        /// </summary>
        private bool isDisposed;

        /// <summary>
        /// Dispose all data
        /// </summary>
        /// <param name="disposing"> True for correct deallocation of memory</param>
        protected virtual void Dispose(bool disposing)
        {
            // Repeated calls do nothing more: the body runs once and isDisposed stays true.
            if (!isDisposed)
            {
                // Only the explicit Dispose path disposes the view models; the finalizer path
                // skips them.
                if (disposing)
                {
                    // destrukce managed objektů
                    GraphViewModel.Dispose();
                    GeneralViewModel.Dispose();
                }

                // Set on both paths so the worker's wait loop exits and the completed handler
                // disposes the BackgroundWorker rather than starting another pass.
                timerStop = true;

            }
            isDisposed = true;
        }

        /// <summary>
        /// Disposable implementation
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Once Dispose(true) has run, the finalizer has nothing left to do.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// If Dispose is never called, finalization still sets timerStop so the refresh loop stops.
        /// </summary>
        ~DisplayController()
        {
            Dispose(false);
        }
        #endregion

        #endregion

        #endregion Public methods

        /// <summary>
        /// Values kept in DisplaySettings.DisplayViewState: general stands for the general desktop
        /// and grahp for the graph desktop, both when restoring and when saving the selection.
        /// </summary>
        public enum DisplayViewEnum { general, grahp }
    }

}

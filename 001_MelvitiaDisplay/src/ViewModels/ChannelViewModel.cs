/*
 * Abstract view model for one measuring channel: it holds the latest decoded measurement object
 * and turns it into display strings for the actual, min and max values, raising a property
 * notification for each change. The constructor stores the configuration and runs the subclass
 * hooks SetChannelType and, for binary channels, SetBinaryStatesDesc. It then registers the
 * channel with the graph view model and wraps the returned chart view model in a chart control.
 * ShowValues, reached through NewDisplayData, uses the age of the measurement to flag
 * interruptions and raise events, then formats each value as a number, a binary label or an error
 * text. Dispose unregisters from the graph and disposes the chart control on the main dispatcher.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Melvitia.CommService.Common.OperationThreads;
using Melvitia.Configuration.Types;
using Melvitia.Display.Models;
using Melvitia.Display.Resources;
using Melvitia.Utils;
using Melvitia.Utils.ConvertUtils;
using Melvitia.Display.Views.Graphs;
using Melvitia.Display.ViewModels.Graphs;
using Melvitia.VisionDataModel;
using Point = System.Windows.Point;
using System.Windows.Media.Effects;

namespace Melvitia.Display.ViewModels
{
    /// <summary>
    /// Basic properties and methods
    /// </summary>
    public abstract class ChannelViewModel : SharedPropertiesViewModel
    {
        /// <summary>
        /// Если у канала нет обратной связи, то датасет Vision в качестве прибора будет иметь null в поле CommonData
        /// </summary>
        public abstract CommonData VisionDeviceData { get; }

        #region Abstract members

        /// <summary>
        /// Called by the IsAlarm1 and IsAlarm2 setters, and only when their value really changes,
        /// after the new flag has been stored and announced.
        /// </summary>
        protected abstract void SetIsAlarm();

        public abstract String GrafLineDescription { get; }

        /// <summary>
        /// Runs inside the base constructor, before any subclass constructor body, so subclass
        /// fields assigned there are not yet set. The constructor reads IsBinar right after it.
        /// </summary>
        internal abstract void SetChannelType();

        /// <summary>
        /// Called from the constructor only when IsBinar is true after SetChannelType. Its results,
        /// BinaryStateFalseDesc and BinaryStateTrueDesc, are what ShowValues shows for binary
        /// values.
        /// </summary>
        internal abstract void SetBinaryStatesDesc();
        #endregion
        #region Internal fields

        /// <summary>
        /// Label for a binary value equal to 0. Every other value shows BinaryStateTrueDesc.
        /// </summary>
        internal String BinaryStateFalseDesc { 
            get; 
            set; }

        internal String BinaryStateTrueDesc { get; set; }

        #endregion

        /// <summary>
        /// Актуальные данные с коммуникационного сервера
        /// </summary>
        public ChannelCurrentMeasuredDataDecoded ChannelCurrentMeasuredData
        {
            // Assigned once in the constructor from the caller's object. ShowValues reads it on
            // every pass and writes IsOldValue back into it.
            get;
            private set;
        }

        public DeviceDisplaySettingsModel DeviceSettings { get; private set; }

        /// <summary>
        /// Read in the constructor to build decimalNumber, so an override must already work before
        /// subclass constructors have run.
        /// </summary>
        public virtual IChannel ChannelConfiguration
        {
            get
            {
                return firstChannelConf;
            }
        }

        public MinMaxTimeMarksChannelModel MinMaxTimeMarks { get; private set; }

        /// <summary>
        /// Имеет модель отметки времени
        /// </summary>
        public bool HasMinMaxTimeMarks
        {
            get
            {
                // False when the constructor received no time-mark model.
                // NeedActualizeMinMaxTimeMarks then does nothing.
                return MinMaxTimeMarks != null;
            }
        }

        #region Protected fields

        /// <summary>
        /// The constructor throws ArgumentNullException rather than store a null configuration
        /// here.
        /// </summary>
        protected IChannel firstChannelConf;

        #endregion

        #region Private fields

        private bool isAnalog;
        private bool isBinar;
        private bool isActValErr;
        private bool isMinValErr;
        private bool isMaxValErr;

        private String actualValue;
        private String actValErr;
        private String minValue;
        private String maxValue;
        private String minValErr;
        private String maxValErr;
        private String errorDesc;
        private bool isAlarm;
        private bool isAlarm1;
        private bool isAlarm2;
        /// <summary>
        /// Format string built once from the configured Decimals. It is passed to ToString for the
        /// actual, min and max values of non-binary channels.
        /// </summary>
        protected String decimalNumber;
        
        /// <summary>
        /// Whole seconds between now and the PC time of the last received value, recomputed by each
        /// ShowValues pass.
        /// </summary>
        private int numberSeconds;

        #endregion
        #region Files for graphics

        /// <summary>
        /// GraphItemByChannelWrap available in graphItem
        /// </summary>
        private GraphItemByChannelWrap graphView;
        /// <summary>
        /// Holds the same wrapper instance as graphView, exposed through GraphItem for binding.
        /// </summary>
        private ContentControl graphItem;
        /// <summary>
        /// set who included in gpaph context, IsGraphVisible
        /// </summary>
        private ChanByChanChartViewModel graphVM;

        #endregion

        #region Public events

        /// <summary>
        /// Перебои связи превысили заданные
        /// </summary>
        public event EventHandler InterruptEvent;

        /// <summary>
        /// Получены новые данные с прибора
        /// </summary>
        public event EventHandler NewValueEvent;

        #endregion

        #region Public fields

        public bool IsAnalog
        {
            get
            {
                return isAnalog;
            }

            set
            {
                if (isAnalog != value)
                {
                    isAnalog = value;
                    OnPropertyChanged("IsAnalog");
                }
            }
        }

        public bool IsBinar
        {
            get
            {
                return isBinar;
            }

            set
            {
                if (isBinar != value)
                {
                    isBinar = value;
                    OnPropertyChanged("IsBinar");
                }
            }
        }

        public String ActualValue
        {
            get
            {
                return actualValue;
            }

            set
            {
                // No equality check here, so every assignment raises a notification, even when the
                // text is unchanged.
                actualValue = value;
                OnPropertyChanged("ActualValue");
            }
        }

        public bool IsActValErr
        {
            get
            {
                return isActValErr;
            }

            set
            {
                if (isActValErr != value)
                {
                    isActValErr = value;
                    OnPropertyChanged("IsActValErr");
                }
            }
        }

        public String ActValErr
        {
            get
            {
                return actValErr;
            }

            set
            {
                if (actValErr != value)
                {
                    actValErr = value;
                    OnPropertyChanged("ActValErr");
                }
            }
        }

        public String ErrorDesc
        {
            get
            {
                return errorDesc;
            }

            set
            {
                // Returning early on an equal value avoids a redundant notification.
                if (errorDesc == value)
                {
                    return;
                }

                errorDesc = value;
                OnPropertyChanged("ErrorDesc");
            }
        }

        public int NumberSeconds
        {
            get
            {
                return numberSeconds;
            }

            set
            {
                // Assigned on every ShowValues pass, and always notifies, so bound age displays
                // refresh each time.
                numberSeconds = value;
                OnPropertyChanged("NumberSeconds");
            }
        }

        public virtual bool HasMinMaxValues
        {
            get
            {
                // Defaults to true; subclasses may override it. ShowValues does not consult it.
                return true;
            }            
        }

        public String MinValue
        {
            get
            {
                return minValue;
            }

            set
            {
                if (minValue != value)
                {
                    minValue = value;
                    OnPropertyChanged("MinValue");
                    // Runs only when the min text really changed, so repeated identical values do
                    // not invalidate the time marks.
                    NeedActualizeMinMaxTimeMarks();
                }
            }
        }

        public String MaxValue
        {
            get
            {
                return maxValue;
            }

            set
            {
                if (maxValue != value)
                {
                    maxValue = value;
                    OnPropertyChanged("MaxValue");
                    NeedActualizeMinMaxTimeMarks();
                }
            }
        }

        public bool IsMinValErr
        {
            get
            {
                return isMinValErr;
            }

            set
            {
                if (isMinValErr != value)
                {
                    isMinValErr = value;
                    OnPropertyChanged("IsMinValErr");
                }
            }
        }

        public String MinValErr
        {
            get
            {
                return minValErr;
            }

            set
            {
                if (minValErr != value)
                {
                    minValErr = value;
                    OnPropertyChanged("MinValErr");
                }
            }
        }

        public bool IsMaxValErr
        {
            get
            {
                return isMaxValErr;
            }

            set
            {
                if (isMaxValErr != value)
                {
                    isMaxValErr = value;
                    OnPropertyChanged("IsMaxValErr");
                }
            }
        }

        public String MaxValErr
        {
            get
            {
                return maxValErr;
            }

            set
            {
                if (maxValErr != value)
                {
                    maxValErr = value;
                    OnPropertyChanged("MaxValErr");
                }
            }
        }

        /// <summary>
        /// Something was wrong with one of the parameters of the device
        /// </summary>
        public bool IsAlarm
        {
            get
            {
                return isAlarm;
            }

            set
            {
                // Unlike IsAlarm1 and IsAlarm2, this setter notifies on every assignment.
                isAlarm = value;
                OnPropertyChanged("IsAlarm");
            }
        }

        public bool IsAlarm1
        {
            get
            {
                return isAlarm1;
            }

            set
            {
                if (isAlarm1 != value)
                {
                    isAlarm1 = value;
                    OnPropertyChanged("IsAlarm1");
                    // Runs after the new value is stored, so SetIsAlarm sees the updated IsAlarm1.
                    SetIsAlarm();
                }
            }
        }

        public bool IsAlarm2
        {
            get
            {
                return isAlarm2;
            }

            set
            {
                if (isAlarm2 != value)
                {
                    isAlarm2 = value;
                    OnPropertyChanged("IsAlarm2");
                    SetIsAlarm();
                }
            }
        }

        /// <summary>
        /// Chart of the channel
        /// </summary>
        public ContentControl GraphItem
        {
            get
            {
                return graphItem;
            }

            set
            {
                graphItem = value;
                OnPropertyChanged("GraphItem");
            }
        }

        /// <summary>
        /// View model of the channel chart
        /// </summary>
        public ChanByChanChartViewModel GraphVM
        {
            get
            {
                return graphVM;
            }

            set
            {
                graphVM = value;
                OnPropertyChanged("GraphVM");
            }
        }

        /// <summary>
        /// Channel is shown as a dashboard tile
        /// </summary>
        public bool IsDashBoardTile { get; set; }

        /// <summary>
        /// Chart of the channel is visible
        /// </summary>
        public bool IsGraphItemVisible
        {
            get
            {
                // Reads through GraphVM, which the constructor sets from RegistryChannelToGraph.
                return GraphVM.IsGraphItemVisible;
            }

            set
            {
                if (value)
                {
                    // Records the channel number in the device settings before updating the chart
                    // view model. Hiding the chart removes the number again.
                    DeviceSettings.AddChannelIsVisibleGraph(ChannelConfiguration.Number);
                }
                else
                {
                    DeviceSettings.RemoveChannelIsVisibleGraph(ChannelConfiguration.Number);
                }
                GraphVM.IsGraphItemVisible = value;
                OnPropertyChanged("IsGraphItemVisible");
            }
        }
        
        #endregion
        #region Initialization

        /// <summary>
        /// Order matters here: firstChannelConf must be set before ChannelConfiguration is read for
        /// Decimals. SetChannelType must run before IsBinar is tested, and GraphVM must exist
        /// before the wrapper takes it as DataContext.
        /// </summary>
        public ChannelViewModel(
            Dispatcher aMainDispatcher,
            DisplayModel aDisplayModel,
            GraphViewModel aGraphViewModel,
            DeviceDisplaySettingsModel aDeviceSettings,
            IChannel channelData,
            ChannelCurrentMeasuredDataDecoded aChannelCurrentMeasuredData,
            MinMaxTimeMarksChannelModel aMinMaxTimeMarks)
            : base(aMainDispatcher, aDisplayModel, aGraphViewModel)
        {
            ChannelCurrentMeasuredData = aChannelCurrentMeasuredData;
            // Until ShowValues produces data, all three value texts show the localized
            // not-available string.
            actualValue = StrLocal.NAStr;
            minValue = StrLocal.NAStr;
            maxValue = StrLocal.NAStr;
            DeviceSettings = aDeviceSettings;
            // Only channelData is checked; the measured data, settings and time-mark model are
            // stored as passed.
            if (channelData == null)
            {
                throw new ArgumentNullException("channelData");
            }
            firstChannelConf = channelData;
            MinMaxTimeMarks = aMinMaxTimeMarks;
            decimalNumber = Numerics.GetDecimalsAsString(ChannelConfiguration.Decimals);            

            SetChannelType();
            if (IsBinar)
            {
                SetBinaryStatesDesc();
            }
            // The graph view model supplies this channel's chart view model. Dispose later undoes
            // this with UnRegistryChannelToGraph.
            GraphVM = GraphViewModel.RegistryChannelToGraph(this);
            graphView= new GraphItemByChannelWrap() { DataContext = GraphVM };
            GraphItem = graphView;            
        }

        #endregion

        /// <summary>
        /// This method is called from the GraphViewModel. Do NOT call it externally, changes might lead to Graph being null in rendering process.
        /// </summary>
        /// <param name="isVisble"></param>
        internal void SetGraphItemVisibility(bool isVisble)
        {
            // Goes through the IsGraphItemVisible setter, so the device settings are updated along
            // with the chart view model.
            IsGraphItemVisible = isVisble;
        }

        internal void NewDisplayData()
        {
            // Delegates directly to ShowValues.
            ShowValues();
        }

        internal void ShowValues()
        {
            // The cast truncates toward zero. For example, a value received 12.7 s ago gives 12.
            NumberSeconds = (int)(DateTime.Now - ChannelCurrentMeasuredData.ValuePCTime).TotalSeconds;
            // Strictly greater than the tolerance: with RefreshWithTolerance 10, an age of 10
            // counts as current and 11 counts as interrupted.
            bool IsInterrupt = NumberSeconds > DeviceSettings.SharedSettings.RefreshWithTolerance;
            // IsOldValue still holds the previous pass's result here, so InterruptEvent fires only
            // on the change from current to interrupted, not on every stale pass.
            if ((!ChannelCurrentMeasuredData.IsOldValue) &&
                IsInterrupt && (InterruptEvent != null))
            {
                InterruptEvent(this, new EventArgs());
            }
            // Stored for the next pass's comparison above.
            ChannelCurrentMeasuredData.IsOldValue = IsInterrupt;
            if (ChannelCurrentMeasuredData.IsOldValue)
            {
                // A stale value shows the not-available text. The min and max block below still
                // runs.
                ActualValue = StrLocal.NAStr;
            }
            else if (ChannelCurrentMeasuredData.Actual != null)
            {                
                // Raised on every pass that has a current, non-null actual value, before the value
                // properties are updated.
                if (NewValueEvent != null)
                {
                    NewValueEvent(this, new EventArgs());
                }
                // When the state is not Correct, only ActValErr gets the error text, and
                // ActualValue keeps its previous content.
                IsActValErr = ChannelCurrentMeasuredData.Actual.State != MeasuredStatesEnum.Correct;
                if (IsActValErr)
                {
                    ActValErr = ChannelCurrentMeasuredData.Actual.ToString();
                }
                else if (IsBinar)
                {
                    // For binary channels, 0 maps to the false label and any other value to the
                    // true label.
                    ActualValue = ChannelCurrentMeasuredData.Actual.Value == 0 ? BinaryStateFalseDesc : BinaryStateTrueDesc;
                }
                else
                {
                    // For example, with Decimals 2, decimalNumber is the format used to show two
                    // decimal places.
                    ActualValue = ChannelCurrentMeasuredData.Actual.ToString(decimalNumber);
                }
            }

            // Min and max are shown only when both are present. Otherwise both keep their previous
            // texts. This block runs whether or not the actual value is stale.
            if ((ChannelCurrentMeasuredData.Min != null) &&
                (ChannelCurrentMeasuredData.Max != null))
            {            
                // Min and max states are judged independently, so one can show an error while the
                // other shows a value.
                IsMinValErr = ChannelCurrentMeasuredData.Min.State != MeasuredStatesEnum.Correct;
                IsMaxValErr = ChannelCurrentMeasuredData.Max.State != MeasuredStatesEnum.Correct;
                if (IsMinValErr)
                {
                    MinValErr = ChannelCurrentMeasuredData.Min.ToString();
                }
                else if (IsBinar)
                {
                    MinValue = ChannelCurrentMeasuredData.Min.Value == 0 ? BinaryStateFalseDesc : BinaryStateTrueDesc;
                }
                else
                {
                    MinValue = ChannelCurrentMeasuredData.Min.ToString(decimalNumber);
                }
                if (IsMaxValErr)
                {
                    MaxValErr = ChannelCurrentMeasuredData.Max.ToString();
                }
                else if (IsBinar)
                {
                    MaxValue = ChannelCurrentMeasuredData.Max.Value == 0 ? BinaryStateFalseDesc : BinaryStateTrueDesc;
                }
                else
                {
                    MaxValue = ChannelCurrentMeasuredData.Max.ToString(decimalNumber);
                }
            }
            // Subclass hook, called after all base properties for this pass are set.
            DependentShowValues();
        }

        /// <summary>
        /// Empty by default, so subclasses without extra values need not override it.
        /// </summary>
        protected virtual void DependentShowValues()
        {
        }

        /// <summary>
        /// Invoked when the min or max text changes. It tells the settings that time marks are
        /// needed and marks the current ones as no longer actual.
        /// </summary>
        private void NeedActualizeMinMaxTimeMarks()
        {
            if (HasMinMaxTimeMarks)
            {
                DeviceSettings.NeedMinMaxTimeMarks = true;
                MinMaxTimeMarks.SetNotActualValues();
            }
        }

        #region Implement Idisposable

        private bool isDisposed;

        /// <summary>
        /// Managed cleanup runs only on the explicit Dispose path; the finalizer path, with
        /// disposing false, touches nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!isDisposed)
            {
                if (disposing)
                {
                    // Безопасно убираем себя во графика
                    GraphViewModel.UnRegistryChannelToGraph(this);
                    // graphView is a WPF control, so it is disposed on the main dispatcher.
                    // BeginInvoke queues this, so it completes after Dispose returns.
                    mainDispatcher.BeginInvoke((Action)(() =>
                    {
                        if (graphView != null)
                        {
                            graphView.Dispose();
                        }
                    }));
                }
            }
            // Set on both paths, so any later call does nothing.
            isDisposed = true;
        }

        public override void Dispose()
        {
            Dispose(true);
            // Cleanup is already done, so the finalizer is not needed.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Calls Dispose(false), which performs no cleanup beyond setting isDisposed.
        /// </summary>
        ~ChannelViewModel()
        {
            // Не изменяйте этот код! Код очистки оставьте в методе void Dispose(bool disposing).
            Dispose(false);
        }
        #endregion
    }
}

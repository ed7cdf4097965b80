namespace Melvitia.Reports.Resources {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class StrLocal {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal StrLocal() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Melvitia.Reports.Resources.StrLocal", typeof(StrLocal).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на DEVICE STATES.
        /// </summary>
        internal static string FixReportPageTypeDeviceStates {
            get {
                return ResourceManager.GetString("FixReportPageTypeDeviceStates", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на RECORDING INFORMATION.
        /// </summary>
        internal static string FixReportPageTypeInformation {
            get {
                return ResourceManager.GetString("FixReportPageTypeInformation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на MEASURED VALUES.
        /// </summary>
        internal static string FixReportPageTypeMeasuredValues {
            get {
                return ResourceManager.GetString("FixReportPageTypeMeasuredValues", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на END OF REPORT.
        /// </summary>
        internal static string FixReportsBaseEndReport {
            get {
                return ResourceManager.GetString("FixReportsBaseEndReport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Time Diagram.
        /// </summary>
        internal static string FixReportsChartDescription {
            get {
                return ResourceManager.GetString("FixReportsChartDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Device name:.
        /// </summary>
        internal static string FixReportsCommonDeviceName {
            get {
                return ResourceManager.GetString("FixReportsCommonDeviceName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на File name:.
        /// </summary>
        internal static string FixReportsCommonFileName {
            get {
                return ResourceManager.GetString("FixReportsCommonFileName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Record Description:.
        /// </summary>
        internal static string FixReportsCommonRecordDescription {
            get {
                return ResourceManager.GetString("FixReportsCommonRecordDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Record Interval:.
        /// </summary>
        internal static string FixReportsCommonRecordInterval {
            get {
                return ResourceManager.GetString("FixReportsCommonRecordInterval", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Serial number:.
        /// </summary>
        internal static string FixReportsCommonSerialNumber {
            get {
                return ResourceManager.GetString("FixReportsCommonSerialNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ACTION.
        /// </summary>
        internal static string FixReportsStatesTitleAction {
            get {
                return ResourceManager.GetString("FixReportsStatesTitleAction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ALARM OUT.
        /// </summary>
        internal static string FixReportsStatesTitleAlarmOUT {
            get {
                return ResourceManager.GetString("FixReportsStatesTitleAlarmOUT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Audio Alarm.
        /// </summary>
        internal static string FixReportsStatesTitleAudioAlarm {
            get {
                return ResourceManager.GetString("FixReportsStatesTitleAudioAlarm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Config Error.
        /// </summary>
        internal static string FixReportsStatesTitleConfError {
            get {
                return ResourceManager.GetString("FixReportsStatesTitleConfError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на DATE TIME.
        /// </summary>
        internal static string FixReportsStatesTitleDateTime {
            get {
                return ResourceManager.GetString("FixReportsStatesTitleDateTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на EN. Signal.
        /// </summary>
        internal static string FixReportsStatesTitleENSignal {
            get {
                return ResourceManager.GetString("FixReportsStatesTitleENSignal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ext. Pwr. Fail.
        /// </summary>
        internal static string FixReportsStatesTitleExtPwrFail {
            get {
                return ResourceManager.GetString("FixReportsStatesTitleExtPwrFail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на INTERNAL CAUSE.
        /// </summary>
        internal static string FixReportsStatesTitleIntCause {
            get {
                return ResourceManager.GetString("FixReportsStatesTitleIntCause", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на LED Alarm.
        /// </summary>
        internal static string FixReportsStatesTitleLEDAlarm {
            get {
                return ResourceManager.GetString("FixReportsStatesTitleLEDAlarm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Low Battery.
        /// </summary>
        internal static string FixReportsStatesTitleLowBattery {
            get {
                return ResourceManager.GetString("FixReportsStatesTitleLowBattery", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Meas. Error.
        /// </summary>
        internal static string FixReportsStatesTitleMeasError {
            get {
                return ResourceManager.GetString("FixReportsStatesTitleMeasError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на MEM Limit.
        /// </summary>
        internal static string FixReportsStatesTitleMemLimit {
            get {
                return ResourceManager.GetString("FixReportsStatesTitleMemLimit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на RTC Error.
        /// </summary>
        internal static string FixReportsStatesTitleRTCError {
            get {
                return ResourceManager.GetString("FixReportsStatesTitleRTCError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Selftest Error.
        /// </summary>
        internal static string FixReportsStatesTitleSelftestError {
            get {
                return ResourceManager.GetString("FixReportsStatesTitleSelftestError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Analog channels.
        /// </summary>
        internal static string FixReportsStatsAnalogChannels {
            get {
                return ResourceManager.GetString("FixReportsStatsAnalogChannels", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на CH.
        /// </summary>
        internal static string FixReportsStatsAnalogTitleCol01 {
            get {
                return ResourceManager.GetString("FixReportsStatsAnalogTitleCol01", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на NAME.
        /// </summary>
        internal static string FixReportsStatsAnalogTitleCol02 {
            get {
                return ResourceManager.GetString("FixReportsStatsAnalogTitleCol02", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на VALUES.
        /// </summary>
        internal static string FixReportsStatsAnalogTitleCol03 {
            get {
                return ResourceManager.GetString("FixReportsStatsAnalogTitleCol03", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на MEAN.
        /// </summary>
        internal static string FixReportsStatsAnalogTitleCol04 {
            get {
                return ResourceManager.GetString("FixReportsStatsAnalogTitleCol04", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на MIN/MAX.
        /// </summary>
        internal static string FixReportsStatsAnalogTitleCol05 {
            get {
                return ResourceManager.GetString("FixReportsStatsAnalogTitleCol05", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на MKT.
        /// </summary>
        internal static string FixReportsStatsAnalogTitleCol06 {
            get {
                return ResourceManager.GetString("FixReportsStatsAnalogTitleCol06", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на SIGMA.
        /// </summary>
        internal static string FixReportsStatsAnalogTitleCol07 {
            get {
                return ResourceManager.GetString("FixReportsStatsAnalogTitleCol07", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на VALUES AND ERRORS.
        /// </summary>
        internal static string FixReportsStatsAnalogValuesError {
            get {
                return ResourceManager.GetString("FixReportsStatsAnalogValuesError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на BINARY INPUTS.
        /// </summary>
        internal static string FixReportsStatsBinaryChannels {
            get {
                return ResourceManager.GetString("FixReportsStatsBinaryChannels", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на INTERRUPTIONS.
        /// </summary>
        internal static string FixReportsStatsBinaryInterrupt {
            get {
                return ResourceManager.GetString("FixReportsStatsBinaryInterrupt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на CH.
        /// </summary>
        internal static string FixReportsStatsBinaryTitleCol01 {
            get {
                return ResourceManager.GetString("FixReportsStatsBinaryTitleCol01", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на NAME.
        /// </summary>
        internal static string FixReportsStatsBinaryTitleCol02 {
            get {
                return ResourceManager.GetString("FixReportsStatsBinaryTitleCol02", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на TOTAL.
        /// </summary>
        internal static string FixReportsStatsBinaryTitleCol03 {
            get {
                return ResourceManager.GetString("FixReportsStatsBinaryTitleCol03", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на MAX.
        /// </summary>
        internal static string FixReportsStatsBinaryTitleCol04 {
            get {
                return ResourceManager.GetString("FixReportsStatsBinaryTitleCol04", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на NO.
        /// </summary>
        internal static string FixReportsTotalAlarmStatusAlarmNo {
            get {
                return ResourceManager.GetString("FixReportsTotalAlarmStatusAlarmNo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на YES.
        /// </summary>
        internal static string FixReportsTotalAlarmStatusAlarmYes {
            get {
                return ResourceManager.GetString("FixReportsTotalAlarmStatusAlarmYes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на INTERRUPT.
        /// </summary>
        internal static string FixReportsTotalAnalyserBinStateInterrupt {
            get {
                return ResourceManager.GetString("FixReportsTotalAnalyserBinStateInterrupt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Recorded values, Сredited only (old way).
        /// </summary>
        internal static string FixReportsTotalAnalyserRecValuesAverage {
            get {
                return ResourceManager.GetString("FixReportsTotalAnalyserRecValuesAverage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Recorded values, Сredited only (regular).
        /// </summary>
        internal static string FixReportsTotalAnalyserRecValuesSample {
            get {
                return ResourceManager.GetString("FixReportsTotalAnalyserRecValuesSample", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Copyright ©.
        /// </summary>
        internal static string FixReportsTotalCopyright {
            get {
                return ResourceManager.GetString("FixReportsTotalCopyright", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Created on.
        /// </summary>
        internal static string FixReportsTotalCreated {
            get {
                return ResourceManager.GetString("FixReportsTotalCreated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на RECORDING ANALYSIS.
        /// </summary>
        internal static string FixReportsTotalDefaultTitle {
            get {
                return ResourceManager.GetString("FixReportsTotalDefaultTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на  – переопределение имени канала.
        /// </summary>
        internal static string FixReportsTotalFormatterChannelName {
            get {
                return ResourceManager.GetString("FixReportsTotalFormatterChannelName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на  д.
        /// </summary>
        internal static string FixReportsTotalFormatterSignDays {
            get {
                return ResourceManager.GetString("FixReportsTotalFormatterSignDays", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ч.
        /// </summary>
        internal static string FixReportsTotalFormatterSignHours {
            get {
                return ResourceManager.GetString("FixReportsTotalFormatterSignHours", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на мин.
        /// </summary>
        internal static string FixReportsTotalFormatterSignMinutes {
            get {
                return ResourceManager.GetString("FixReportsTotalFormatterSignMinutes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на сек.
        /// </summary>
        internal static string FixReportsTotalFormatterSignSeconds {
            get {
                return ResourceManager.GetString("FixReportsTotalFormatterSignSeconds", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Condition.
        /// </summary>
        internal static string FixReportsTotalGrpAlStateCondition {
            get {
                return ResourceManager.GetString("FixReportsTotalGrpAlStateCondition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Current status.
        /// </summary>
        internal static string FixReportsTotalGrpAlStateCurrentStatus {
            get {
                return ResourceManager.GetString("FixReportsTotalGrpAlStateCurrentStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Duration.
        /// </summary>
        internal static string FixReportsTotalGrpAlStateDuration {
            get {
                return ResourceManager.GetString("FixReportsTotalGrpAlStateDuration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Events.
        /// </summary>
        internal static string FixReportsTotalGrpAlStateEvents {
            get {
                return ResourceManager.GetString("FixReportsTotalGrpAlStateEvents", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на First time.
        /// </summary>
        internal static string FixReportsTotalGrpAlStateFirstTime {
            get {
                return ResourceManager.GetString("FixReportsTotalGrpAlStateFirstTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Hysteresis.
        /// </summary>
        internal static string FixReportsTotalGrpAlStateHysteresis {
            get {
                return ResourceManager.GetString("FixReportsTotalGrpAlStateHysteresis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Last time.
        /// </summary>
        internal static string FixReportsTotalGrpAlStateLastTime {
            get {
                return ResourceManager.GetString("FixReportsTotalGrpAlStateLastTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Longest duration.
        /// </summary>
        internal static string FixReportsTotalGrpAlStateLongestDuration {
            get {
                return ResourceManager.GetString("FixReportsTotalGrpAlStateLongestDuration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Total duration.
        /// </summary>
        internal static string FixReportsTotalGrpAlStateTotalDuration {
            get {
                return ResourceManager.GetString("FixReportsTotalGrpAlStateTotalDuration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Group 1.
        /// </summary>
        internal static string FixReportsTotalGrpAlStats1 {
            get {
                return ResourceManager.GetString("FixReportsTotalGrpAlStats1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Group 2.
        /// </summary>
        internal static string FixReportsTotalGrpAlStats2 {
            get {
                return ResourceManager.GetString("FixReportsTotalGrpAlStats2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на State changes.
        /// </summary>
        internal static string FixReportsTotalGrpBinStateChanges {
            get {
                return ResourceManager.GetString("FixReportsTotalGrpBinStateChanges", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Duration.
        /// </summary>
        internal static string FixReportsTotalGrpBinStateDuration {
            get {
                return ResourceManager.GetString("FixReportsTotalGrpBinStateDuration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на State.
        /// </summary>
        internal static string FixReportsTotalGrpBinStateState {
            get {
                return ResourceManager.GetString("FixReportsTotalGrpBinStateState", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на image.
        /// </summary>
        internal static string FixReportsTotalGrpChartImage {
            get {
                return ResourceManager.GetString("FixReportsTotalGrpChartImage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Approved by.
        /// </summary>
        internal static string FixReportsTotalGrpChInfoApproved {
            get {
                return ResourceManager.GetString("FixReportsTotalGrpChInfoApproved", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Comment:.
        /// </summary>
        internal static string FixReportsTotalGrpChInfoComment {
            get {
                return ResourceManager.GetString("FixReportsTotalGrpChInfoComment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Name.
        /// </summary>
        internal static string FixReportsTotalGrpChInfoName {
            get {
                return ResourceManager.GetString("FixReportsTotalGrpChInfoName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Statistics.
        /// </summary>
        internal static string FixReportsTotalGrpChStats {
            get {
                return ResourceManager.GetString("FixReportsTotalGrpChStats", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Average.
        /// </summary>
        internal static string FixReportsTotalGrpChStatsAverage {
            get {
                return ResourceManager.GetString("FixReportsTotalGrpChStatsAverage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Errors.
        /// </summary>
        internal static string FixReportsTotalGrpChStatsErrors {
            get {
                return ResourceManager.GetString("FixReportsTotalGrpChStatsErrors", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Interrupts.
        /// </summary>
        internal static string FixReportsTotalGrpChStatsInterrupts {
            get {
                return ResourceManager.GetString("FixReportsTotalGrpChStatsInterrupts", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Maximum.
        /// </summary>
        internal static string FixReportsTotalGrpChStatsMaximum {
            get {
                return ResourceManager.GetString("FixReportsTotalGrpChStatsMaximum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Minimum.
        /// </summary>
        internal static string FixReportsTotalGrpChStatsMinimum {
            get {
                return ResourceManager.GetString("FixReportsTotalGrpChStatsMinimum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на MKT (°C).
        /// </summary>
        internal static string FixReportsTotalGrpChStatsMKT {
            get {
                return ResourceManager.GetString("FixReportsTotalGrpChStatsMKT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Standard deviation.
        /// </summary>
        internal static string FixReportsTotalGrpChStatsStdDev {
            get {
                return ResourceManager.GetString("FixReportsTotalGrpChStatsStdDev", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Time.
        /// </summary>
        internal static string FixReportsTotalGrpChStatsTime {
            get {
                return ResourceManager.GetString("FixReportsTotalGrpChStatsTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Values.
        /// </summary>
        internal static string FixReportsTotalGrpChStatsValues {
            get {
                return ResourceManager.GetString("FixReportsTotalGrpChStatsValues", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Device info.
        /// </summary>
        internal static string FixReportsTotalGrpDevInfo {
            get {
                return ResourceManager.GetString("FixReportsTotalGrpDevInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Description.
        /// </summary>
        internal static string FixReportsTotalGrpDevInfoDescription {
            get {
                return ResourceManager.GetString("FixReportsTotalGrpDevInfoDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Firmware.
        /// </summary>
        internal static string FixReportsTotalGrpDevInfoFirmware {
            get {
                return ResourceManager.GetString("FixReportsTotalGrpDevInfoFirmware", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Model.
        /// </summary>
        internal static string FixReportsTotalGrpDevInfoModel {
            get {
                return ResourceManager.GetString("FixReportsTotalGrpDevInfoModel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Serial number.
        /// </summary>
        internal static string FixReportsTotalGrpDevInfoSerialNumber {
            get {
                return ResourceManager.GetString("FixReportsTotalGrpDevInfoSerialNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Recording information.
        /// </summary>
        internal static string FixReportsTotalGrpRecInfo {
            get {
                return ResourceManager.GetString("FixReportsTotalGrpRecInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Record mode.
        /// </summary>
        internal static string FixReportsTotalGrpRecInfoCyclic {
            get {
                return ResourceManager.GetString("FixReportsTotalGrpRecInfoCyclic", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на First time.
        /// </summary>
        internal static string FixReportsTotalGrpRecInfoFirstTime {
            get {
                return ResourceManager.GetString("FixReportsTotalGrpRecInfoFirstTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Record interval.
        /// </summary>
        internal static string FixReportsTotalGrpRecInfoInterval {
            get {
                return ResourceManager.GetString("FixReportsTotalGrpRecInfoInterval", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Last time.
        /// </summary>
        internal static string FixReportsTotalGrpRecInfoLastTime {
            get {
                return ResourceManager.GetString("FixReportsTotalGrpRecInfoLastTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Record mode.
        /// </summary>
        internal static string FixReportsTotalGrpRecInfoMode {
            get {
                return ResourceManager.GetString("FixReportsTotalGrpRecInfoMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Recorded values.
        /// </summary>
        internal static string FixReportsTotalGrpRecInfoRecordedValues {
            get {
                return ResourceManager.GetString("FixReportsTotalGrpRecInfoRecordedValues", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Page.
        /// </summary>
        internal static string FixReportsTotalPage {
            get {
                return ResourceManager.GetString("FixReportsTotalPage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ev..
        /// </summary>
        internal static string FixReportsValuesSubColTitleAlarm1 {
            get {
                return ResourceManager.GetString("FixReportsValuesSubColTitleAlarm1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на cur..
        /// </summary>
        internal static string FixReportsValuesSubColTitleAlarm2 {
            get {
                return ResourceManager.GetString("FixReportsValuesSubColTitleAlarm2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Avg.
        /// </summary>
        internal static string FixReportValuesSubColTitleAverage {
            get {
                return ResourceManager.GetString("FixReportValuesSubColTitleAverage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Bin.
        /// </summary>
        internal static string FixReportValuesSubColTitleBinary {
            get {
                return ResourceManager.GetString("FixReportValuesSubColTitleBinary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Max.
        /// </summary>
        internal static string FixReportValuesSubColTitleMaximum {
            get {
                return ResourceManager.GetString("FixReportValuesSubColTitleMaximum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Sample. 
        /// </summary>
        internal static string FixReportValuesSubColTitleMeasured {
            get {
                return ResourceManager.GetString("FixReportValuesSubColTitleMeasured", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Min.
        /// </summary>
        internal static string FixReportValuesSubColTitleMinimum {
            get {
                return ResourceManager.GetString("FixReportValuesSubColTitleMinimum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на {0:D}.
        /// </summary>
        internal static string FmtReportsBaseDateTime {
            get {
                return ResourceManager.GetString("FmtReportsBaseDateTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на of.
        /// </summary>
        internal static string FmtReportsBasePageNumber {
            get {
                return ResourceManager.GetString("FmtReportsBasePageNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на [{0:D}, {1:D}).
        /// </summary>
        internal static string FmtReportsCommonRecordFromTo {
            get {
                return ResourceManager.GetString("FmtReportsCommonRecordFromTo", resourceCulture);
            }
        }
    }
}

#pragma warning disable 1591

namespace Melvitia.Display.Resources {
    
    
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс был автоматически создан при помощи StronglyTypedResourceBuilder
    // класс через такие средства, как ResGen или Visual Studio.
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
        ///   Возврат кэшированного экземпляра ResourceManager, используемого этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Melvitia.Display.Resources.StrLocal", typeof(StrLocal).Assembly);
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
        ///   Ищет локализованную строку, похожую на Calculated #{0}.
        /// </summary>
        internal static string CalculatedChannelsStr {
            get {
                return ResourceManager.GetString("CalculatedChannelsStr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Calc.
        /// </summary>
        internal static string CalculatedStr {
            get {
                return ResourceManager.GetString("CalculatedStr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на 1 d.
        /// </summary>
        internal static string Day1Str {
            get {
                return ResourceManager.GetString("Day1Str", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на d.
        /// </summary>
        internal static string DayStr {
            get {
                return ResourceManager.GetString("DayStr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на 1 h.
        /// </summary>
        internal static string Hour1Str {
            get {
                return ResourceManager.GetString("Hour1Str", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на 12 h.
        /// </summary>
        internal static string Hours12Str {
            get {
                return ResourceManager.GetString("Hours12Str", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на 2 h.
        /// </summary>
        internal static string Hours2Str {
            get {
                return ResourceManager.GetString("Hours2Str", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на 3 h.
        /// </summary>
        internal static string Hours3Str {
            get {
                return ResourceManager.GetString("Hours3Str", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на 6 h.
        /// </summary>
        internal static string Hours6Str {
            get {
                return ResourceManager.GetString("Hours6Str", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на h.
        /// </summary>
        internal static string HoursStr {
            get {
                return ResourceManager.GetString("HoursStr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на h.
        /// </summary>
        internal static string HourStr {
            get {
                return ResourceManager.GetString("HourStr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Click to switch to dashboard.
        /// </summary>
        internal static string IconHint1 {
            get {
                return ResourceManager.GetString("IconHint1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Click to switch to linear graph.
        /// </summary>
        internal static string IconHint2 {
            get {
                return ResourceManager.GetString("IconHint2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Click to open settings.
        /// </summary>
        internal static string IconHint3 {
            get {
                return ResourceManager.GetString("IconHint3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Click to open settings.
        /// </summary>
        internal static string IconHint4 {
            get {
                return ResourceManager.GetString("IconHint4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Currently game data not saving. Check license.
        /// </summary>
        internal static string IconHint5 {
            get {
                return ResourceManager.GetString("IconHint5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Currently file is game. It&apos;s a game file, not a log file. Check license or folder.
        /// </summary>
        internal static string IconHint6 {
            get {
                return ResourceManager.GetString("IconHint6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Currently file is used for replay in demo. Check license or folder.
        /// </summary>
        internal static string IconHint7 {
            get {
                return ResourceManager.GetString("IconHint7", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Application is started.
        /// </summary>
        internal static string LogMessageEvent1 {
            get {
                return ResourceManager.GetString("LogMessageEvent1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Application is restarted because of:.
        /// </summary>
        internal static string LogMessageEvent2 {
            get {
                return ResourceManager.GetString("LogMessageEvent2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Application is terminated by user.
        /// </summary>
        internal static string LogMessageEvent3 {
            get {
                return ResourceManager.GetString("LogMessageEvent3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на 1 min.
        /// </summary>
        internal static string Minute1Str {
            get {
                return ResourceManager.GetString("Minute1Str", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на 10 min.
        /// </summary>
        internal static string Minutes10Str {
            get {
                return ResourceManager.GetString("Minutes10Str", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на 15 min.
        /// </summary>
        internal static string Minutes15Str {
            get {
                return ResourceManager.GetString("Minutes15Str", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на 20 min.
        /// </summary>
        internal static string Minutes20Str {
            get {
                return ResourceManager.GetString("Minutes20Str", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на 30 min.
        /// </summary>
        internal static string Minutes30Str {
            get {
                return ResourceManager.GetString("Minutes30Str", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на 5 min.
        /// </summary>
        internal static string Minutes5Str {
            get {
                return ResourceManager.GetString("Minutes5Str", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на min.
        /// </summary>
        internal static string MinutesStr {
            get {
                return ResourceManager.GetString("MinutesStr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на min.
        /// </summary>
        internal static string MinuteStr {
            get {
                return ResourceManager.GetString("MinuteStr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на n/a.
        /// </summary>
        internal static string NAStr {
            get {
                return ResourceManager.GetString("NAStr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на not set.
        /// </summary>
        internal static string NotSetStr {
            get {
                return ResourceManager.GetString("NotSetStr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на 1 s.
        /// </summary>
        internal static string Second1Str {
            get {
                return ResourceManager.GetString("Second1Str", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на 10 s.
        /// </summary>
        internal static string Seconds10Str {
            get {
                return ResourceManager.GetString("Seconds10Str", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на 2 s.
        /// </summary>
        internal static string Seconds2Str {
            get {
                return ResourceManager.GetString("Seconds2Str", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на 30 s.
        /// </summary>
        internal static string Seconds30Str {
            get {
                return ResourceManager.GetString("Seconds30Str", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на 5 s.
        /// </summary>
        internal static string Seconds5Str {
            get {
                return ResourceManager.GetString("Seconds5Str", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на s.
        /// </summary>
        internal static string SecondsStr {
            get {
                return ResourceManager.GetString("SecondsStr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на s.
        /// </summary>
        internal static string SecondStr {
            get {
                return ResourceManager.GetString("SecondStr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Unavailable.
        /// </summary>
        internal static string UnavailableStr {
            get {
                return ResourceManager.GetString("UnavailableStr", resourceCulture);
            }
        }
    }
}

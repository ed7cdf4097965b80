namespace Melvitia.Record.RecordGUI.Resources {
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class StrLocal {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal StrLocal() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Melvitia.Record.RecordGUI.Resources.StrLocal", typeof(StrLocal).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Copy to clipboard.
        /// </summary>
        public static string CopyToClipboard {
            get {
                return ResourceManager.GetString("CopyToClipboard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export and report.
        /// </summary>
        public static string FixExportReportTooltip {
            get {
                return ResourceManager.GetString("FixExportReportTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cursors.
        /// </summary>
        public static string FixRecGUIHintBtnCursors {
            get {
                return ResourceManager.GetString("FixRecGUIHintBtnCursors", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Graph.
        /// </summary>
        public static string FixRecGUIHintBtnGraph {
            get {
                return ResourceManager.GetString("FixRecGUIHintBtnGraph", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Graphs by channels.
        /// </summary>
        public static string FixRecGUIHintBtnGraphByChannels {
            get {
                return ResourceManager.GetString("FixRecGUIHintBtnGraphByChannels", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Help.
        /// </summary>
        public static string FixRecGUIHintBtnHelp {
            get {
                return ResourceManager.GetString("FixRecGUIHintBtnHelp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Print.
        /// </summary>
        public static string FixRecGUIHintBtnPrint {
            get {
                return ResourceManager.GetString("FixRecGUIHintBtnPrint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Settings.
        /// </summary>
        public static string FixRecGUIHintBtnSettings {
            get {
                return ResourceManager.GetString("FixRecGUIHintBtnSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Statistics.
        /// </summary>
        public static string FixRecGUIHintBtnStatistics {
            get {
                return ResourceManager.GetString("FixRecGUIHintBtnStatistics", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Zoom to show all.
        /// </summary>
        public static string FixRecGUIHintBtnZoomShowAll {
            get {
                return ResourceManager.GetString("FixRecGUIHintBtnZoomShowAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Table of values.
        /// </summary>
        public static string FixRecGUIHintDeskGeneral {
            get {
                return ResourceManager.GetString("FixRecGUIHintDeskGeneral", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Record statistics.
        /// </summary>
        public static string FixRecGUIReportStatisticsTitle {
            get {
                return ResourceManager.GetString("FixRecGUIReportStatisticsTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Record values.
        /// </summary>
        public static string FixRecGUIReportValuesTitle {
            get {
                return ResourceManager.GetString("FixRecGUIReportValuesTitle", resourceCulture);
            }
        }
    }
}

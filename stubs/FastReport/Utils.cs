// Stand-in for FastReport .NET (commercial report engine, served by no registry): units, UI style and
// the global settings of the stand-in (spool file of the stand-in printer, unattended mode).
using System;
using System.IO;

namespace FastReport.Utils
{
    /// <summary>
    /// Sizes of the units in report units (pixels at 96 dpi); multiply a length by one of them to
    /// get report units.
    /// </summary>
    public static class Units
    {
        /// <summary>One millimetre in report units.</summary>
        public const float Millimeters = 96f / 25.4f;
        /// <summary>One centimetre in report units.</summary>
        public const float Centimeters = 960f / 25.4f;
    }

    /// <summary>
    /// Look of the preview window; the stand-in keeps the value only.
    /// </summary>
    public enum UIStyle
    {
        /// <summary>The black Office 2007 look.</summary>
        Office2007Black = 4
    }

    /// <summary>
    /// Global settings shared by every report and every EnvironmentSettings instance.
    /// </summary>
    public static class Config
    {
        #region Fields
        private static string spoolFile = Environment.GetEnvironmentVariable("FASTREPORT_SPOOL") ??
                                          Path.Combine(Path.GetTempPath(), "fastreport-spool.txt");
        private static bool unattended = Environment.GetEnvironmentVariable("FASTREPORT_UNATTENDED") == "1";
        #endregion

        /// <summary>
        /// File the stand-in printer writes each print job into (overwritten per job). Starts as
        /// the FASTREPORT_SPOOL environment variable, or fastreport-spool.txt in the temp folder.
        /// </summary>
        public static string SpoolFile
        {
            get { return spoolFile; }
            set { spoolFile = value; }
        }

        /// <summary>
        /// When true no dialog waits for a user: the print dialog answers OK at once and
        /// ShowPrepared shows the preview modelessly and returns. Starts true when the environment
        /// variable FASTREPORT_UNATTENDED is "1".
        /// </summary>
        public static bool Unattended
        {
            get { return unattended; }
            set { unattended = value; }
        }

        internal static readonly PreviewSettings PreviewSettings = new PreviewSettings();
        internal static readonly ReportSettings ReportSettings = new ReportSettings();
        internal static UIStyle UIStyle;
    }
}

// Stand-in for FastReport .NET (commercial report engine, served by no registry): environment
// settings of the preview window, global for all reports like the product's.
using System;
using System.ComponentModel;
using FastReport.Preview;
using FastReport.Utils;

namespace FastReport
{
    #region Enums
    /// <summary>Buttons of the preview toolbar; the stand-in has items for Print, Save and Close.</summary>
    [Flags]
    public enum PreviewButtons { Print = 1, Save = 2, Find = 4, Zoom = 8, PageSetup = 16, Navigator = 32, Close = 64 }

    /// <summary>Cloud storages offered by the preview; the stand-in has none.</summary>
    [Flags]
    public enum PreviewClouds { None = 0 }

    /// <summary>Exports offered in the Save menu of the preview.</summary>
    [Flags]
    public enum PreviewExports
    {
        /// <summary>The Excel 2007 (xlsx) export.</summary>
        Excel2007Export = 64
    }
    #endregion

    /// <summary>Preview settings; every EnvironmentSettings instance shares one of them.</summary>
    public class PreviewSettings
    {
        private PreviewButtons buttons = PreviewButtons.Print | PreviewButtons.Save | PreviewButtons.Find | PreviewButtons.Zoom |
                                         PreviewButtons.PageSetup | PreviewButtons.Navigator | PreviewButtons.Close;
        private PreviewExports exports = PreviewExports.Excel2007Export;

        /// <summary>Toolbar buttons.</summary>
        public PreviewButtons Buttons { get { return buttons; } set { buttons = value; } }
        /// <summary>Cloud storages.</summary>
        public PreviewClouds Clouds { get; set; }
        /// <summary>Exports in the Save menu.</summary>
        public PreviewExports Exports { get { return exports; } set { exports = value; } }

        /// <summary>Raised with the PreviewControl (sender) when a preview window opens, before it shows.</summary>
        public event EventHandler PreviewOpened;

        internal void OnPreviewOpened(PreviewControl preview)
        {
            if (PreviewOpened != null) PreviewOpened(preview, EventArgs.Empty);
        }
    }

    /// <summary>Report settings; every EnvironmentSettings instance shares one of them.</summary>
    public class ReportSettings
    {
        /// <summary>Whether the preview title shows the preparation time.</summary>
        public bool ShowPerformance { get; set; }
    }

    /// <summary>Access to the global settings (FastReport.Utils.Config).</summary>
    public class EnvironmentSettings : Component
    {
        /// <summary>Preview settings.</summary>
        public PreviewSettings PreviewSettings { get { return Config.PreviewSettings; } }
        /// <summary>Report settings.</summary>
        public ReportSettings ReportSettings { get { return Config.ReportSettings; } }
        /// <summary>Look of the windows; kept only.</summary>
        public UIStyle UIStyle { get { return Config.UIStyle; } set { Config.UIStyle = value; } }
    }
}

using FastReport;

namespace Melvitia.Reports.Settings
{
    /// <summary>
    /// Page setup of the report.
    /// </summary>
    public class ReportSetupPages : ReportSetupBase
    {
        /// <summary>Width of the report paper in millimeters.</summary>
        public float PaperWidth
        {
            get { return FindFirstPage().PaperWidth; }
            set { ProcessAllPages(delegate (ReportPage page) { page.PaperWidth = value; }); }
        }
        /// <summary>Height of the report paper in millimeters.</summary>
        public float PaperHeight
        {
            get { return FindFirstPage().PaperHeight; }
            set { ProcessAllPages(delegate (ReportPage page) { page.PaperHeight = value; }); }
        }
        /// <summary>Orientation of the report paper.</summary>
        public bool Landscape
        {
            get { return FindFirstPage().Landscape; }
            set { ProcessAllPages(delegate (ReportPage page) { page.Landscape = value; }); }
        }
        /// <summary>Left margin of the report paper in millimeters.</summary>
        public float LeftMargin
        {
            get { return FindFirstPage().LeftMargin; }
            set { ProcessAllPages(delegate (ReportPage page) { page.LeftMargin = value; }); }
        }
        /// <summary>Top margin of the report paper in millimeters.</summary>
        public float TopMargin
        {
            get { return FindFirstPage().TopMargin; }
            set { ProcessAllPages(delegate (ReportPage page) { page.TopMargin = value; }); }
        }
        /// <summary>Right margin of the report paper in millimeters.</summary>
        public float RightMargin
        {
            get { return FindFirstPage().RightMargin; }
            set { ProcessAllPages(delegate (ReportPage page) { page.RightMargin = value; }); }
        }
        /// <summary>Bottom margin of the report paper in millimeters.</summary>
        public float BottomMargin
        {
            get { return FindFirstPage().BottomMargin; }
            set { ProcessAllPages(delegate (ReportPage page) { page.BottomMargin = value; }); }
        }


        // Constructor with the related report.
        internal ReportSetupPages(Report report)
            : base(report)
        {
        }
    }
}

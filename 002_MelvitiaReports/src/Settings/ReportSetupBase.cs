using System;

using FastReport;

namespace Melvitia.Reports.Settings
{
    /// <summary>
    /// Base setup of the report pages.
    /// </summary>
    public class ReportSetupBase
    {
        // Data-report.
        protected Report report;


        // Returns the first report page but not the bands.
        protected ReportPage FindFirstPage()
        {
            int i = 0;
            int count = report.Pages.Count;

            for (; i < count; i++)
            {
                if (report.Pages[i] is ReportPage)
                    break;
            }

            return (i == report.Pages.Count) ? null : report.Pages[i] as ReportPage;
        }

        // Delegate of the action for the page.
        protected delegate void PageActionDelegate(ReportPage page);

        // Processes the delegate procedure on all report pages.
        protected void ProcessAllPages(PageActionDelegate pageAction)
        {
            for (int i = 0; i < report.Pages.Count; i++)
            {
                FastReport.Base reportBase = report.Pages[i];

                if (reportBase is FastReport.ReportPage)
                    pageAction(reportBase as FastReport.ReportPage);
            }
        }


        // Default constructor.
        internal ReportSetupBase(Report report)
        {
            this.report = report;
        }
    }
}

/*
 * Value struct bundling a channel's comment, approver, checked flag and chart image.
 */
using System.Drawing;

namespace Melvitia.Reports.ReportTotal
{
    public struct ParamsChannel
    {
        public string Comment;
        public string ApprovedBy;
        public bool IsChecked;
        /// <summary>
        /// Image is a class, so copies of this struct share one Chart object.
        /// </summary>
        public Image Chart;

        public ParamsChannel(string comment, string approvedBy, bool isChecked, Image chart)
        {
            Comment = comment;
            ApprovedBy = approvedBy;
            IsChecked = isChecked;
            Chart = chart;
        }
    }
}

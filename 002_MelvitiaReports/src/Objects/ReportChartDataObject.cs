using System.Drawing;

namespace Melvitia.Reports.Objects
{
    /// <summary>
    /// Chart image and its title
    /// </summary>
    public class ReportChartDataObject
    {
        /// <summary>Title.</summary>
        public string Title { get; private set; }
        /// <summary>Image.</summary>
        public Image Image { get; private set; }


        /// <summary>
        /// Chart image and its title
        /// </summary>
        public ReportChartDataObject(string title, Image image)
        {
            Title = title;
            Image = image;
        }
    }
}

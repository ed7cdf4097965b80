/*
 * Holds a single image for a report, set by the constructor through a private setter.
 */
using System.Drawing;

namespace Melvitia.Reports.Objects
{
    /// <summary>
    /// Image.
    /// </summary>
    public class ReportImageDataObject
    {
        /// <summary>Image.</summary>
        public Image Image { get; private set; }


        public ReportImageDataObject(Image image)
        {
            Image = image;
        }
    }
}

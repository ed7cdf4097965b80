/*
 * Produces a report of images only, with no title, footer or info table and one picture for each
 * item of the imported list. Import must be called before any output. Each picture starts at zero
 * size. Once its image is loaded, it keeps its natural size if it fits the working area, or is
 * scaled down to fit while keeping its aspect ratio, and is then centred horizontally.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using FastReport;
using FastReport.Table;
using FastReport.Utils;
using Melvitia.Reports.Code.Final.Common.Settings;
using Melvitia.Reports.Objects;

namespace Melvitia.Reports
{
    public class ReportImages : ReportBase
    {
        #region Fields
        private List<ReportImageDataObject> imageDataObjects;
        #endregion


        /// <summary>
        /// No header, no footer and zero info rows, so the base class adds nothing to the page.
        /// </summary>
        public ReportImages() : base(false, false, 0, 0.0f * FastReport.Utils.Units.Centimeters)
        { }

        public void Import(List<ReportImageDataObject> imageDataObjects)
        {
            this.imageDataObjects = imageDataObjects;
        }

        protected override ReportPage BuildReport(Report report, bool exportToExcel)
        {
            // fill in the dataset
            const String ImageDataObjectsName = "ImageDataObjects";
            report.RegisterData(imageDataObjects, ImageDataObjectsName);

            ReportPage commonPage = base.BuildReport(report, exportToExcel);

            // image data
            DataBand dataImages = new DataBand();
            dataImages.Name = "dataImages";

            dataImages.CanGrow = true;
            dataImages.CanShrink = true;

            dataImages.BeforeLayout += new EventHandler(BandBeforeLayoutEvent);
            SetDataSource(report, dataImages, ImageDataObjectsName);

            commonPage.Bands.Add(dataImages);

            // image
            PictureObject pictureImage = new PictureObject();
            pictureImage.Name = "pictureImage";

            pictureImage.CanGrow = true;
            pictureImage.CanShrink = true;

            pictureImage.SizeMode = PictureBoxSizeMode.StretchImage;
            pictureImage.Left = 0.0f * Units.Centimeters;
            pictureImage.Top = dataImages.Height;
            pictureImage.Width = 0.0f * Units.Centimeters;
            // Stays at zero until ImageAfterDataEvent sizes it from the loaded image.
            pictureImage.Height = 0.0f * Units.Centimeters;

            pictureImage.DataColumn = String.Format("{0}.Image", ImageDataObjectsName);
            pictureImage.AfterData += new EventHandler(ImageAfterDataEvent);

            dataImages.Objects.Add(pictureImage);

            dataImages.Height = dataImages.CalcHeight();

            return commonPage;
        }

        /// <summary>
        /// Runs as each item's image is loaded; null or zero-sized images are skipped and keep zero
        /// size.
        /// </summary>
        private void ImageAfterDataEvent(object sender, EventArgs e)
        {
            if (sender is PictureObject)
            {
                PictureObject pictureImage = sender as PictureObject;
                if (pictureImage.Image != null)
                {
                    float imageWidth = pictureImage.Image.Width;
                    float imageHeight = pictureImage.Image.Height;

                    if (imageWidth > 0.0f && imageHeight > 0.0f)
                    {
                        ReportPage page = pictureImage.Page as ReportPage;
                        if (page != null)
                        {
                            float pageMaxWidth = Units.Millimeters * (page.PaperWidth - page.LeftMargin - page.RightMargin);
                            float pageMaxHeight = Units.Millimeters * (page.PaperHeight - page.TopMargin - page.BottomMargin);

                            // Scaling starts when either side exceeds the area; otherwise the
                            // image keeps its pixel dimensions as its size in report units.
                            if (imageWidth > pageMaxWidth || imageHeight > pageMaxHeight)
                            {
                                // Computes both candidate sizes and uses the width-bound one
                                // unless its height would still overflow. Example: in a 700 x 1000
                                // area, a 2000 x 1000 image fitted to the width becomes 700 x 350,
                                // which fits, so that size is used.
                                float newWidthWithAutoHeight = pageMaxHeight * (imageWidth / imageHeight);
                                float newHeightWithAutoWidth = pageMaxWidth * (imageHeight / imageWidth);

                                if (newHeightWithAutoWidth > pageMaxHeight)
                                {
                                    pictureImage.Width = newWidthWithAutoHeight;
                                    pictureImage.Height = pageMaxHeight;
                                }
                                else
                                {
                                    pictureImage.Width = pageMaxWidth;
                                    pictureImage.Height = newHeightWithAutoWidth;
                                }
                            }
                            else
                            {
                                // Example: a 400 x 300 image in a 700-wide area stays 400 x 300.
                                pictureImage.Width = imageWidth;
                                pictureImage.Height = imageHeight;
                            }

                            // Centres the picture horizontally: a 400-wide image in a 700-wide
                            // area gets Left 150, and an image fitted to full width gets Left 0.
                            pictureImage.Left = (pageMaxWidth - pictureImage.Width) / 2.0f;
                        }
                    }
                }
            }
        }
    }
}

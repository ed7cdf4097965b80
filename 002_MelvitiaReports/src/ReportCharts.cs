/*
 * Produces a chart report made of the inherited title, footer and four-row info table, followed by
 * a title and an image for each chart object. Import must run before any output, because it
 * supplies the title, fills the info table and stores the list that BuildReport registers as the
 * data source. Each image starts at zero size and is sized once its data is loaded.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using FastReport;
using FastReport.Utils;
using Melvitia.Reports.Code.Final.Common.Settings;
using Melvitia.Reports.Objects;

namespace Melvitia.Reports
{
    public class ReportCharts : ReportBase
    {
        #region Fields
        private List<ReportChartDataObject> chartDataObjects;
        #endregion


        /// <summary>
        /// Header and footer are on, with four info rows and a head column 3.91 cm wide.
        /// </summary>
        public ReportCharts() : base(true, true, 4, 3.91f * FastReport.Utils.Units.Centimeters)
        { }

        public void Import(string headerTitle, ParamsInfoCharts paramsInfo, List<ReportChartDataObject> chartDataObjects)
        {
            this.headerTitle = headerTitle;
            // Fills the base class's existing [4, 2] info array in place.
            paramsInfo.FillInfoTable(infoTable);

            this.chartDataObjects = chartDataObjects;
        }

        protected override ReportPage BuildReport(Report report, bool exportToExcel)
        {
            // fill in the dataset
            const String ChartDataObjectsName = "ChartDataObjects";
            // Registered under the same name that the band binding and the bracketed field
            // references below use.
            report.RegisterData(chartDataObjects, ChartDataObjectsName);

            ReportPage commonPage = base.BuildReport(report, exportToExcel);

            // chart data
            DataBand dataCharts = new DataBand();
            dataCharts.Name = "dataCharts";

            dataCharts.CanGrow = true;
            dataCharts.CanShrink = true;

            dataCharts.BeforeLayout += new EventHandler(BandBeforeLayoutEvent);
            SetDataSource(report, dataCharts, ChartDataObjectsName);

            commonPage.Bands.Add(dataCharts);

            // chart title
            TextObject textChartTitle = new TextObject();
            textChartTitle.Name = "textChartTitle";

            textChartTitle.CanGrow = true;
            textChartTitle.CanShrink = true;

            textChartTitle.Anchor = (AnchorStyles.Left | AnchorStyles.Right) | AnchorStyles.Top;
            textChartTitle.Left = 0.0f * Units.Centimeters;
            textChartTitle.Top = 0.25f * Units.Centimeters;
            // Uses the band's design-time width; the anchors stretch the title when the band is
            // widened at layout time.
            textChartTitle.Width = dataCharts.Width;
            textChartTitle.Height = 0.54f * Units.Centimeters;
            textChartTitle.VertAlign = VertAlign.Center;

            textChartTitle.Font = new Font("Tahoma", 11, FontStyle.Bold);
            // Evaluated for each item, printing that object's Title, because expressions stay
            // enabled on this text.
            textChartTitle.Text = String.Format("[{0}.Title]", ChartDataObjectsName);

            dataCharts.Objects.Add(textChartTitle);

            dataCharts.Height = dataCharts.CalcHeight();

            // chart image
            PictureObject pictureChartImage = new PictureObject();
            pictureChartImage.Name = "pictureChartImage";

            pictureChartImage.CanGrow = true;
            pictureChartImage.CanShrink = true;

            pictureChartImage.SizeMode = PictureBoxSizeMode.StretchImage;
            pictureChartImage.Left = 0.0f * Units.Centimeters;
            // Placed directly under the title, whose height the previous CalcHeight set.
            pictureChartImage.Top = dataCharts.Height;
            pictureChartImage.Width = 0.0f * Units.Centimeters;
            // Stays at zero size until PictureChartImageAfterDataEvent sizes it from the loaded
            // image.
            pictureChartImage.Height = 0.0f * Units.Centimeters;

            pictureChartImage.DataColumn = String.Format("{0}.Image", ChartDataObjectsName);
            pictureChartImage.AfterData += new EventHandler(PictureChartImageAfterDataEvent);

            dataCharts.Objects.Add(pictureChartImage);

            dataCharts.Height = dataCharts.CalcHeight();

            return commonPage;
        }

        /// <summary>
        /// Scales each chart to the full working width while keeping its aspect ratio; null or
        /// zero-sized images keep their zero size. Example: a 190 mm working width and an 800 x 600
        /// image give a ratio of 0.75, so the picture is 190 mm wide and 142.5 mm high.
        /// </summary>
        private void PictureChartImageAfterDataEvent(object sender, EventArgs e)
        {
            if (sender is PictureObject)
            {
                PictureObject chartImage = sender as PictureObject;
                if (chartImage.Image != null)
                {
                    float imageWidth = chartImage.Image.Width;
                    float imageHeight = chartImage.Image.Height;

                    if (imageWidth > 0.0f && imageHeight > 0.0f)
                    {
                        ReportPage page = chartImage.Page as ReportPage;
                        if (page != null)
                        {
                            float pageWidth = Units.Millimeters * (page.PaperWidth - page.LeftMargin - page.RightMargin);

                            float imageRatio = imageHeight / imageWidth;
                            float newHeightWithAutoWidth = pageWidth * imageRatio;

                            chartImage.Width = pageWidth;
                            chartImage.Height = newHeightWithAutoWidth;
                        }
                    }
                }
            }
        }
    }
}

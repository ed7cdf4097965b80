// Stand-in for FastReport .NET (commercial report engine, served by no registry): the report object
// model (pages, bands, text and picture objects, borders) holding what the callers set.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;
using FastReport.Data;
using FastReport.Format;

namespace FastReport
{
    #region Enums
    /// <summary>Horizontal alignment of a text.</summary>
    public enum HorzAlign { Left, Center, Right }

    /// <summary>Vertical alignment of a text.</summary>
    public enum VertAlign { Top, Center }

    /// <summary>Sides of an object that have a border line.</summary>
    [Flags]
    public enum BorderLines { None = 0, Left = 1, Right = 2, Top = 4, Bottom = 8, All = 15 }

    /// <summary>Style of a border line.</summary>
    public enum LineStyle { Solid, Dot }

    /// <summary>Pages of a page header or footer an object prints on; the only page of a one-page report is SinglePage.</summary>
    [Flags]
    public enum PrintOn { FirstPage = 1, LastPage = 2, OddPages = 4, EvenPages = 8, SinglePage = 16 }
    #endregion

    /// <summary>
    /// A list of child objects that makes its owner the parent of every object added.
    /// </summary>
    public class ObjectCollection<T> : Collection<T> where T : Base
    {
        private readonly Base owner;

        internal ObjectCollection(Base owner)
        {
            this.owner = owner;
        }

        /// <summary>Adds the object and sets its parent.</summary>
        protected override void InsertItem(int index, T item)
        {
            item.Parent = owner;
            base.InsertItem(index, item);
        }
    }

    /// <summary>Root of all report objects: a name and a place in the report tree.</summary>
    public class Base
    {
        private string name = string.Empty;

        /// <summary>Name of the object.</summary>
        public string Name { get { return name; } set { name = value; } }

        /// <summary>The object this one belongs to.</summary>
        public Base Parent { get; internal set; }

        /// <summary>The report this object belongs to, or null.</summary>
        public Report Report { get { return Find<Report>(); } }

        /// <summary>The page this object belongs to, or null.</summary>
        public Base Page { get { return Find<ReportPage>(); } }

        private T Find<T>() where T : Base
        {
            Base b = this;
            while (b != null && !(b is T)) b = b.Parent;
            return b as T;
        }
    }

    /// <summary>An object with a position and size in report units.</summary>
    public class ComponentBase : Base
    {
        private float width;
        private float height;
        private AnchorStyles anchor = AnchorStyles.Left | AnchorStyles.Top;

        /// <summary>Left edge.</summary>
        public float Left { get; set; }
        /// <summary>Top edge.</summary>
        public float Top { get; set; }
        /// <summary>Width.</summary>
        public virtual float Width { get { return width; } set { width = value; } }
        /// <summary>Height.</summary>
        public virtual float Height { get { return height; } set { height = value; } }
        /// <summary>Edges of the parent the object follows.</summary>
        public AnchorStyles Anchor { get { return anchor; } set { anchor = value; } }
    }

    /// <summary>A printable object: border, fill, grow flags and the print-time events.</summary>
    public class ReportComponentBase : ComponentBase
    {
        private readonly Border border = new Border();
        private Color fillColor = Color.Transparent;
        private PrintOn printOn = PrintOn.FirstPage | PrintOn.LastPage | PrintOn.OddPages | PrintOn.EvenPages | PrintOn.SinglePage;

        /// <summary>Border of the object.</summary>
        public Border Border { get { return border; } }
        /// <summary>Fill colour.</summary>
        public Color FillColor { get { return fillColor; } set { fillColor = value; } }
        /// <summary>Whether the object may grow with its contents.</summary>
        public bool CanGrow { get; set; }
        /// <summary>Whether the object may shrink; an empty shrinking text prints no line.</summary>
        public bool CanShrink { get; set; }
        /// <summary>Pages an object of a page header or footer prints on.</summary>
        public PrintOn PrintOn { get { return printOn; } set { printOn = value; } }
        /// <summary>Bracketed expression; when set, the object prints only while it is true.</summary>
        public string VisibleExpression { get; set; }

        /// <summary>Raised before the object is printed.</summary>
        public event EventHandler BeforePrint;
        /// <summary>Raised after the object has got its data.</summary>
        public event EventHandler AfterData;

        internal void OnBeforePrint()
        {
            if (BeforePrint != null) BeforePrint(this, EventArgs.Empty);
        }

        internal void OnAfterData()
        {
            if (AfterData != null) AfterData(this, EventArgs.Empty);
        }
    }

    /// <summary>Line of a border side.</summary>
    public class BorderLine
    {
        private float width = 1;

        /// <summary>Line width.</summary>
        public float Width { get { return width; } set { width = value; } }
        /// <summary>Line style.</summary>
        public LineStyle Style { get; set; }
    }

    /// <summary>Border of an object: the sides drawn and one line per side.</summary>
    public class Border
    {
        private readonly BorderLine leftLine = new BorderLine();
        private readonly BorderLine topLine = new BorderLine();
        private readonly BorderLine rightLine = new BorderLine();
        private readonly BorderLine bottomLine = new BorderLine();

        /// <summary>Sides that are drawn.</summary>
        public BorderLines Lines { get; set; }
        /// <summary>Left side.</summary>
        public BorderLine LeftLine { get { return leftLine; } }
        /// <summary>Top side.</summary>
        public BorderLine TopLine { get { return topLine; } }
        /// <summary>Right side.</summary>
        public BorderLine RightLine { get { return rightLine; } }
        /// <summary>Bottom side.</summary>
        public BorderLine BottomLine { get { return bottomLine; } }

        /// <summary>Width of the left line; setting it sets all four lines.</summary>
        public float Width
        {
            get { return leftLine.Width; }
            set { leftLine.Width = topLine.Width = rightLine.Width = bottomLine.Width = value; }
        }
    }

    /// <summary>A band: a strip of the page holding objects.</summary>
    public class BandBase : ReportComponentBase
    {
        private readonly ObjectCollection<ReportComponentBase> objects;

        /// <summary>Creates an empty band.</summary>
        public BandBase()
        {
            objects = new ObjectCollection<ReportComponentBase>(this);
        }

        /// <summary>Objects on the band, printed in this order (a DataBand here is nested).</summary>
        public ObjectCollection<ReportComponentBase> Objects { get { return objects; } }

        /// <summary>Raised before the band is laid out, each time it prints.</summary>
        public event EventHandler BeforeLayout;

        /// <summary>Height that holds all objects: the lowest bottom edge of them.</summary>
        public float CalcHeight()
        {
            float height = 0;
            foreach (ReportComponentBase obj in objects) height = Math.Max(height, obj.Top + obj.Height);
            return height;
        }

        internal void OnBeforeLayout()
        {
            if (BeforeLayout != null) BeforeLayout(this, EventArgs.Empty);
        }
    }

    /// <summary>Band printed once at the start of the report.</summary>
    public class ReportTitleBand : BandBase { }

    /// <summary>Band printed at the top of every page.</summary>
    public class PageHeaderBand : BandBase { }

    /// <summary>Band printed at the bottom of every page.</summary>
    public class PageFooterBand : BandBase { }

    /// <summary>Band printed once per row of its data source, or once without one.</summary>
    public class DataBand : BandBase
    {
        private string dataSourceName;

        /// <summary>Data source whose rows the band prints.</summary>
        public DataSourceBase DataSource { get; set; }

        /// <summary>Name of the data source as the template file gives it; bound at preparation.</summary>
        internal string DataSourceName
        {
            get { return DataSource != null ? DataSource.Name : dataSourceName; }
            set { dataSourceName = value; }
        }
    }

    /// <summary>Band inside a DataBand, printed after it each time; with PrintIfDatabandEmpty only when the DataBand has no rows.</summary>
    public class ChildBand : BandBase
    {
        /// <summary>Whether the band stands in for an empty DataBand.</summary>
        public bool PrintIfDatabandEmpty { get; set; }
    }

    /// <summary>Condition under which a text is highlighted; the stand-in keeps it only.</summary>
    public class HighlightCondition
    {
        /// <summary>Condition expression.</summary>
        public string Expression { get; set; }
    }

    /// <summary>A text; bracketed expressions in it are filled when AllowExpressions is on.</summary>
    public class TextObject : ReportComponentBase
    {
        private static readonly Font defaultFont = new Font("Arial", 10);

        private string text = string.Empty;
        private bool allowExpressions = true;
        private bool wordWrap = true;
        private Font font = defaultFont;
        private Color textColor = Color.Black;
        private readonly List<HighlightCondition> highlight = new List<HighlightCondition>();

        /// <summary>Text, possibly holding bracketed expressions.</summary>
        public string Text { get { return text; } set { text = value; } }
        /// <summary>Whether bracketed expressions are filled.</summary>
        public bool AllowExpressions { get { return allowExpressions; } set { allowExpressions = value; } }
        /// <summary>Whether long lines wrap.</summary>
        public bool WordWrap { get { return wordWrap; } set { wordWrap = value; } }
        /// <summary>Font.</summary>
        public Font Font { get { return font; } set { font = value; } }
        /// <summary>Text colour.</summary>
        public Color TextColor { get { return textColor; } set { textColor = value; } }
        /// <summary>Horizontal alignment.</summary>
        public HorzAlign HorzAlign { get; set; }
        /// <summary>Vertical alignment.</summary>
        public VertAlign VertAlign { get; set; }
        /// <summary>Inner padding.</summary>
        public Padding Padding { get; set; }
        /// <summary>Format applied to expression values; null prints them with ToString.</summary>
        public FormatBase Format { get; set; }
        /// <summary>Highlight conditions.</summary>
        public List<HighlightCondition> Highlight { get { return highlight; } }
        /// <summary>Value of the last expression filled in the last print.</summary>
        public object Value { get; internal set; }
    }

    /// <summary>A picture, taken from DataColumn when it names a data column or parameter.</summary>
    public class PictureObject : ReportComponentBase
    {
        /// <summary>The picture.</summary>
        public Image Image { get; set; }
        /// <summary>How the picture fills the object.</summary>
        public PictureBoxSizeMode SizeMode { get; set; }
        /// <summary>Data column (Source.Path) or parameter holding an Image or an image file path.</summary>
        public string DataColumn { get; set; }
    }

    /// <summary>A report page: paper, margins (millimetres) and its bands.</summary>
    public class ReportPage : Base
    {
        private float paperWidth = 210;
        private float paperHeight = 297;
        private bool landscape;
        private float leftMargin = 10;
        private float topMargin = 10;
        private float rightMargin = 10;
        private float bottomMargin = 10;
        private ReportTitleBand reportTitle;
        private PageHeaderBand pageHeader;
        private PageFooterBand pageFooter;
        private readonly ObjectCollection<BandBase> bands;

        /// <summary>Creates an A4 portrait page with 10 mm margins.</summary>
        public ReportPage()
        {
            bands = new ObjectCollection<BandBase>(this);
        }

        /// <summary>Paper width in millimetres.</summary>
        public float PaperWidth { get { return paperWidth; } set { paperWidth = value; } }
        /// <summary>Paper height in millimetres.</summary>
        public float PaperHeight { get { return paperHeight; } set { paperHeight = value; } }
        /// <summary>Orientation; changing it swaps paper width and height.</summary>
        public bool Landscape
        {
            get { return landscape; }
            set
            {
                if (landscape != value)
                {
                    float width = paperWidth;
                    paperWidth = paperHeight;
                    paperHeight = width;
                    landscape = value;
                }
            }
        }
        /// <summary>Left margin in millimetres.</summary>
        public float LeftMargin { get { return leftMargin; } set { leftMargin = value; } }
        /// <summary>Top margin in millimetres.</summary>
        public float TopMargin { get { return topMargin; } set { topMargin = value; } }
        /// <summary>Right margin in millimetres.</summary>
        public float RightMargin { get { return rightMargin; } set { rightMargin = value; } }
        /// <summary>Bottom margin in millimetres.</summary>
        public float BottomMargin { get { return bottomMargin; } set { bottomMargin = value; } }

        /// <summary>Report title band.</summary>
        public ReportTitleBand ReportTitle { get { return reportTitle; } set { reportTitle = Adopt(value); } }
        /// <summary>Page header band.</summary>
        public PageHeaderBand PageHeader { get { return pageHeader; } set { pageHeader = Adopt(value); } }
        /// <summary>Page footer band.</summary>
        public PageFooterBand PageFooter { get { return pageFooter; } set { pageFooter = Adopt(value); } }
        /// <summary>Data bands, printed in this order.</summary>
        public ObjectCollection<BandBase> Bands { get { return bands; } }

        private T Adopt<T>(T band) where T : BandBase
        {
            if (band != null) band.Parent = this;
            return band;
        }
    }
}

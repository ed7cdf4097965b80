// Stand-in for FastReport .NET (commercial report engine, served by no registry): the template file
// form of the stand-in, written by Report.Save and read by Report.Load.
//
// The form: one XML element per object, named after its class, with its settings as attributes
// (invariant culture; enums by member name, flags joined by ", "). Elements and attributes:
//   Report           DoublePass, ConvertNulls, SmoothGraphics, Name
//     PrintSettings  Printer (written only with SavePrinterWithReport), PrintToFile, PageRange,
//                    PageNumbers, Copies, Collate, PrintPages, Reverse, Duplex, PaperSource,
//                    PrintMode, PrintOnSheetWidth, PrintOnSheetHeight, PagesOnSheet,
//                    SavePrinterWithReport, ShowDialog
//     ReportPage     Name, Landscape, PaperWidth, PaperHeight, LeftMargin, TopMargin, RightMargin,
//                    BottomMargin (millimetres; Landscape is applied first, then the paper size)
//       ReportTitleBand, PageHeaderBand, PageFooterBand, DataBand (DataSource: a registered data
//                    source name, or inside another DataBand a path below its row such as
//                    "Sections.Data")   Name, Left, Top, Width, Height, CanGrow, CanShrink, PrintOn,
//                    VisibleExpression (a bracketed expression: the object prints while it is true)
//         ChildBand      inside a DataBand, PrintIfDatabandEmpty: printed when the DataBand has no rows
//         TextObject     the same plus Text, AllowExpressions, WordWrap, HorzAlign, VertAlign
//         PictureObject  the same plus DataColumn, SizeMode
//         DataBand       nested, printed once per row of its source for each row of the outer band
// Texts hold bracketed expressions: [Source.Column], [Source.Property.Path], [Parameter], [Page#],
// [TotalPages#], [Date]. Parameters are not declared in the file; SetParameterValue gives them.
// Tables are built in code and are not part of this form. Example:
//
// <Report DoublePass="true">
//   <ReportPage Name="Page1" Landscape="false" PaperWidth="210" PaperHeight="297">
//     <ReportTitleBand Name="Title"><TextObject Name="TitleText" Text="[ReportTitle]"/></ReportTitleBand>
//     <DataBand Name="SectionBand" DataSource="Sections">
//       <TextObject Name="SectionTitle" Text="[Sections.Title]"/>
//       <DataBand Name="RowBand" DataSource="Sections.Data">
//         <TextObject Name="RowText" Text="[Sections.Data.LabelOnly][Sections.Data.Label] [Sections.Data.Value]"/>
//       </DataBand>
//     </DataBand>
//     <PageFooterBand Name="Footer">
//       <TextObject Name="PageText" Text="[PageLabel] [Page#] / [TotalPages#], [CreatedLabel] [Date]"/>
//     </PageFooterBand>
//   </ReportPage>
// </Report>
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace FastReport
{
    internal static class FrxFile
    {
        #region Fields
        /// <summary>Settings written for each class (and those below it).</summary>
        private static readonly Dictionary<Type, string[]> stored = new Dictionary<Type, string[]>
        {
            { typeof(Base), new[] { "Name" } },
            { typeof(Report), new[] { "DoublePass", "ConvertNulls", "SmoothGraphics" } },
            { typeof(PrintSettings), new[] { "Printer", "PrintToFile", "PageRange", "PageNumbers", "Copies", "Collate", "PrintPages", "Reverse", "Duplex",
                                             "PaperSource", "PrintMode", "PrintOnSheetWidth", "PrintOnSheetHeight", "PagesOnSheet", "SavePrinterWithReport", "ShowDialog" } },
            { typeof(ReportPage), new[] { "Landscape", "PaperWidth", "PaperHeight", "LeftMargin", "TopMargin", "RightMargin", "BottomMargin" } },
            { typeof(ComponentBase), new[] { "Left", "Top", "Width", "Height" } },
            { typeof(ReportComponentBase), new[] { "CanGrow", "CanShrink", "PrintOn", "VisibleExpression" } },
            { typeof(ChildBand), new[] { "PrintIfDatabandEmpty" } },
            { typeof(DataBand), new[] { "DataSource" } },
            { typeof(TextObject), new[] { "Text", "AllowExpressions", "WordWrap", "HorzAlign", "VertAlign" } },
            { typeof(PictureObject), new[] { "DataColumn", "SizeMode" } }
        };

        /// <summary>Classes that may appear as elements below Report.</summary>
        private static readonly Type[] elementTypes = { typeof(ReportPage), typeof(ReportTitleBand), typeof(PageHeaderBand),
                                                        typeof(PageFooterBand), typeof(DataBand), typeof(ChildBand), typeof(TextObject), typeof(PictureObject) };
        #endregion

        internal static void Save(Report report, Stream stream)
        {
            new XDocument(Write(report)).Save(stream);
        }

        internal static void Load(Report report, Stream stream)
        {
            Read(XDocument.Load(stream).Root, report);
        }

        #region Private
        private static XElement Write(object obj)
        {
            XElement element = new XElement(obj.GetType().Name);
            foreach (string name in Settings(obj.GetType()))
            {
                PrintSettings printSettings = obj as PrintSettings;
                if (name == "Printer" && !printSettings.SavePrinterWithReport) continue;
                PropertyInfo property = Property(obj, name);
                object value = property.GetValue(obj, null);
                if (value != null) element.SetAttributeValue(name, TypeDescriptor.GetConverter(property.PropertyType).ConvertToInvariantString(value));
            }
            foreach (object child in Children(obj))
            {
                if (child is PrintSettings || elementTypes.Contains(child.GetType())) element.Add(Write(child));
            }
            return element;
        }

        private static void Read(XElement element, object obj)
        {
            foreach (XAttribute attribute in element.Attributes().OrderBy(a => a.Name.LocalName != "Landscape"))
            {
                string name = attribute.Name.LocalName;
                if (!Settings(obj.GetType()).Contains(name)) throw new FormatException(string.Format("Unknown attribute {0} of {1}.", name, element.Name));
                PropertyInfo property = Property(obj, name);
                property.SetValue(obj, TypeDescriptor.GetConverter(property.PropertyType).ConvertFromInvariantString(attribute.Value), null);
            }
            foreach (XElement childElement in element.Elements())
            {
                if (obj is Report && childElement.Name == "PrintSettings")
                {
                    Read(childElement, (obj as Report).PrintSettings);
                    continue;
                }
                Type type = elementTypes.FirstOrDefault(t => t.Name == childElement.Name.LocalName);
                if (type == null) throw new FormatException(string.Format("Unknown element {0}.", childElement.Name));
                Base child = (Base)Activator.CreateInstance(type);
                Read(childElement, child);
                Add(obj as Base, child);
            }
        }

        private static IEnumerable<string> Settings(Type type)
        {
            List<string> names = new List<string>();
            for (; type != null; type = type.BaseType)
            {
                string[] own;
                if (stored.TryGetValue(type, out own)) names.InsertRange(0, own);
            }
            return names;
        }

        /// <summary>The property behind a setting; a DataBand's DataSource is stored by name.</summary>
        private static PropertyInfo Property(object obj, string name)
        {
            if (obj is DataBand && name == "DataSource") name = "DataSourceName";
            return obj.GetType().GetProperty(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        }

        private static IEnumerable<object> Children(object obj)
        {
            Report report = obj as Report;
            if (report != null) return new object[] { report.PrintSettings }.Concat(report.Pages);
            ReportPage page = obj as ReportPage;
            if (page != null)
                return new object[] { page.ReportTitle, page.PageHeader }.Concat(page.Bands).Concat(new object[] { page.PageFooter }).Where(b => b != null);
            BandBase band = obj as BandBase;
            return band != null ? band.Objects : Enumerable.Empty<object>();
        }

        private static void Add(Base parent, Base child)
        {
            if (parent is Report) (parent as Report).Pages.Add(child);
            else if (child is ReportTitleBand) (parent as ReportPage).ReportTitle = child as ReportTitleBand;
            else if (child is PageHeaderBand) (parent as ReportPage).PageHeader = child as PageHeaderBand;
            else if (child is PageFooterBand) (parent as ReportPage).PageFooter = child as PageFooterBand;
            else if (parent is ReportPage) (parent as ReportPage).Bands.Add(child as BandBase);
            else (parent as BandBase).Objects.Add(child as ReportComponentBase);
        }
        #endregion
    }
}

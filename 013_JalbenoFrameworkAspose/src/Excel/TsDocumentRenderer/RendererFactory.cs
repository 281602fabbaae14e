/*
 * Hands out renderers for one workbook and holds the static helpers they share: writing element
 * text into cells or text boxes, mapping fonts, borders and alignment, and registering colours in
 * the workbook palette. Each renderer interface gets one instance per factory, created on first
 * request. New colours overwrite palette slots from the end downwards, and that countdown is kept
 * per workbook in a static table, so every factory and renderer on the same workbook draws from
 * one pool. PutValue turns child text elements into formatted runs through CreateString and writes
 * them with per-run fonts.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using Aspose.Cells;
using Aspose.Cells.Drawing;
using Jalbeno.Framework.Document;
using Jalbeno.Framework.Enums;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;
using Font = Aspose.Cells.Font;

namespace Jalbeno.Framework.Aspose.Excel.TsDocumentRenderer
{
    internal class RendererFactory : IRendererFactory
    {
        private readonly Workbook m_wBook;
        /// <summary>
        /// Next palette slot to overwrite per workbook, counting down from the last entry; shared by
        /// every factory of the same workbook.
        /// </summary>
        private static readonly ConditionalWeakTable<Workbook, StrongBox<int>> m_colorIndex = new ConditionalWeakTable<Workbook, StrongBox<int>>();

        /// <summary>
        /// Cached renderers; each is created on its first request, returned again afterwards, and
        /// bound to m_wBook.
        /// </summary>
        private TableElementRenderer m_tableRenderer;
        private TextElementRenderer m_textRenderer;
        private FooterElementRenderer m_footerRenderer;
        private PageBreakeElementRenderer m_pageBreakElementRenderer;
        private HeaderElementRenderer m_headerRenderer;
        private SectionElementRenderer m_sectionRenderer;
        private ImageElementRenderer m_imageElementRenderer;

        public RendererFactory(Workbook wBook)
        {
            m_wBook = wBook;
        }

        /// <summary>
        /// The table renderer gets the value CalculateFormulaAndWriteResultInCell has when it is
        /// first created, so setting the property later does not reach an existing table renderer.
        /// Types without a branch end in NotImplementedException.
        /// </summary>
        public IElementRenderer GetRenderer(Type rendererType)
        {
            if (rendererType == typeof(ITableElementRenderer))
                return m_tableRenderer ?? (m_tableRenderer = new TableElementRenderer(m_wBook, CalculateFormulaAndWriteResultInCell));
            if (rendererType == typeof(ITextElementRenderer))
                return m_textRenderer ?? (m_textRenderer = new TextElementRenderer(m_wBook));
            if (rendererType == typeof(IFooterElementRenderer))
                return m_footerRenderer ?? (m_footerRenderer = new FooterElementRenderer(m_wBook));
            if (rendererType == typeof(IPageBrakeElementRenderer))
                return m_pageBreakElementRenderer ?? (m_pageBreakElementRenderer = new PageBreakeElementRenderer(m_wBook));
            if (rendererType == typeof(IHeaderElementRenderer))
                return m_headerRenderer ?? (m_headerRenderer = new HeaderElementRenderer(m_wBook));
            if (rendererType == typeof(ISectionElementRenderer))
                return m_sectionRenderer ?? (m_sectionRenderer = new SectionElementRenderer(m_wBook));
            if (rendererType == typeof(IImageElementRenderer))
                return m_imageElementRenderer ?? (m_imageElementRenderer = new ImageElementRenderer(m_wBook));
            throw new NotImplementedException("Für diesen Typ ist kein Renderer verfügbar.");
        }

        /// <summary>
        /// Applies bottom, left and right margins, orientation and paper size to every worksheet.
        /// The top margin is left as it is, and portrait documents keep each sheet's existing
        /// orientation.
        /// </summary>
        public void PageSetup(TsDocument doc)
        {
            foreach (Worksheet sheet in m_wBook.Worksheets)
            {
                // Margins are divided by ten, so a bottom margin of 25 becomes 2.5.
                sheet.PageSetup.BottomMargin = doc.PageMargins.Bottom / 10.0;
                sheet.PageSetup.LeftMargin = doc.PageMargins.Left / 10.0;
                sheet.PageSetup.RightMargin = doc.PageMargins.Right / 10.0;

                if (doc.Landscape)
                    sheet.PageSetup.Orientation = PageOrientationType.Landscape;

                // Each enum entry's text loses its first five characters before it is compared
                // with the document's paper kind, so an entry text "PaperA4" would match "A4". The
                // last match wins, and with no match A4 stays.
                PaperSizeType pageSize = PaperSizeType.PaperA4;
                foreach (var kvp in Jalbeno.Framework.Tools.ts_Tools.EnumToList<PaperSizeType>())
                    if (kvp.Value.Substring(5) == doc.PaperKind.ConvertToString())
                        pageSize = kvp.Key;
                sheet.PageSetup.PaperSize = pageSize;
            }
        }

        /// <summary>
        /// Applies a format's font (only when withFont is set) and background to a style. The
        /// caller still assigns the style to a cell, as ImageElementRenderer does right after this
        /// call.
        /// </summary>
        public static void SetStyle(Workbook wBook, TsFormat format, Style s, TsDocument doc, bool withFont)
        {
            if (withFont)
            {
                SetFont(format, s.Font, doc.UseTemplateFont);
                s.Font.Underline = format.Font.Underline ? FontUnderlineType.Single : FontUnderlineType.None;
            }

            // This is called before the empty or transparent check; it only throws once the
            // palette is full and a new colour would be added.
            CheckAndAddColor(wBook, format.BackColor);

            // The pattern is always Solid, but the foreground is set only for a visible colour, so
            // an empty or transparent back colour keeps whatever foreground the style already had.
            s.Pattern = BackgroundType.Solid;
            if (!format.BackColor.ARGBEquals(Color.Empty) && !format.BackColor.ARGBEquals(Color.Transparent))
                s.ForegroundColor = format.BackColor;
        }

        /// <summary>
        /// With ignoreName true the font name stays unchanged; SetStyle passes that when the
        /// document uses the template font. The integer Size truncates points, so 10.5 becomes 10.
        /// </summary>
        public static void SetFont(TsFormat format, Font font, bool ignoreName)
        {
            if (!ignoreName)
                font.Name = (format.Font.Name);
            font.Color = (format.ForeColor);
            font.DoubleSize = (format.Font.Size);
            font.IsBold = (format.Font.Bold);
            font.IsItalic = (format.Font.Italic);
            font.IsStrikeout = (format.Font.Strikeout);
            font.Size = (int)(format.Font.SizeInPoints);
        }

        /// <summary>
        /// The line colour gets a palette slot before it is assigned, if the workbook does not have
        /// it yet.
        /// </summary>
        public static void TSBorderToBorder(Workbook wBook, TsBorderLine line, Border b)
        {
            b.LineStyle = CreateCellBorderTypeFromStyleAndWidth(line);
            CheckAndAddColor(wBook, line.Color);
            b.Color = line.Color;
        }

        /// <summary>
        /// Any value other than Center or Right maps to Left; the vertical conversion below falls
        /// back to Top the same way.
        /// </summary>
        public static TextAlignmentType ConvertHorizontalAlignment(HAlign align)
        {
            switch (align)
            {
                case HAlign.Center:
                    return TextAlignmentType.Center;
                case HAlign.Right:
                    return TextAlignmentType.Right;
                default:
                    return TextAlignmentType.Left;
            }
        }

        public static TextAlignmentType ConvertVerticalAlignment(VAlign valign)
        {
            switch (valign)
            {
                case VAlign.Center:
                    return TextAlignmentType.Center;
                case VAlign.Bottom:
                    return TextAlignmentType.Bottom;
                default:
                    return TextAlignmentType.Top;
            }
        }

        /// <summary>
        /// A None style or a zero width gives no border whatever the other value is. Single lines
        /// of width 1.0 or more are Thick, 0.7 up to below 1.0 Medium and anything smaller Thin, so
        /// 0.75 gives Medium. Dashed lines above 0.18 become Dotted, and 0.18 or less Hair.
        /// </summary>
        public static CellBorderType CreateCellBorderTypeFromStyleAndWidth(TsBorderLine lineStyle)
        {
            var width = lineStyle.Width;
            var style = lineStyle.BorderStyle;
            if (style == TsBorder.TsBorderStyle.None || width == 0d)
                return CellBorderType.None;
            if (style == TsBorder.TsBorderStyle.Double)
                return CellBorderType.Double;
            if (style == TsBorder.TsBorderStyle.Single)
            {
                if (width >= 1d)
                    return CellBorderType.Thick;
                if (width >= 0.7d)
                    return CellBorderType.Medium;
                return CellBorderType.Thin;
            }
            if (style == TsBorder.TsBorderStyle.Dashed)
            {
                if (width > 0.18d)
                    return CellBorderType.Dotted;
                return CellBorderType.Hair;
            }
            // Wert falscher Initialisierung
            return CellBorderType.None;
        }

        /// <summary>
        /// Empty, transparent and already present colours change nothing; any other colour
        /// overwrites the next slot, counted down from the end of the palette.
        /// </summary>
        private static void CheckAndAddColor(Workbook wBook, Color color)
        {
            {
                if (color.ARGBEquals(Color.Empty) || color.ARGBEquals(Color.Transparent))
                    return;

                if (wBook.Colors.Any(c => c.ARGBEquals(color)))
                    return;

                // The counter starts at the last palette index the first time this workbook needs
                // a colour. With 56 entries the first new colour goes to slot 55 and the next to
                // 54, and slot 0 is never written. The weak table drops the entry together with
                // the workbook.
                StrongBox<int> colorIndex = m_colorIndex.GetValue(wBook, w => new StrongBox<int>(w.Colors.Length - 1));
                // The check runs only when a colour must be added, so the call throws once the
                // index reaches slot 0.
                if (colorIndex.Value <= 0)
                    throw new IndexOutOfRangeException(Properties.Resources.RendererFactory_CheckAndAddColor_ToMuchColorsError);

                wBook.ChangePalette(color, colorIndex.Value);
                wBook.Colors[colorIndex.Value] = color;
                colorIndex.Value--;
            }
        }

        /// <summary>
        /// With child elements the element's own Text is ignored and only TextElement children
        /// count. A child with a nonzero size becomes a positioned text box over the cell, and
        /// every other text child becomes one rich-text run of the cell. Without children the text
        /// is normalized and written as a plain value.
        /// </summary>
        public static void PutValue(IElement ele, Cell c, Style style)
        {
            string astr = ele.Text ?? string.Empty;
            if (ele.ChildElements.Count > 0)
            {
                var excelConformStrings = new System.Collections.Generic.List<Tuple<string, TsFormat>>();
                var first = true;
                foreach (var childElement in ele.ChildElements)
                {

                    if (childElement is TextElement)
                    {
                        TextElement element = childElement as TextElement;
                        if (element.Size.Width != 0 && element.Size.Height != 0)
                        {
                            // This path needs ele to be a CellElement; its width goes through
                            // ts_Convert.MillimetersToInch to set the column.
                            c.Worksheet.Cells.SetColumnWidthInch(c.Column, ts_Convert.MillimetersToInch((ele as CellElement).Width));
                            int index = c.Worksheet.TextBoxes.Add(c.Row,
                                c.Column,
                                element.Size.Height,
                                element.Size.Width);
                            var textbox = c.Worksheet.TextBoxes[index];
                            textbox.TopCM = element.Position.Y / 10.0;
                            textbox.LeftCM = element.Position.X / 10.0;
                            textbox.WidthCM = element.Size.Width / 10.0;
                            textbox.HeightCM = element.Size.Height / 10.0;
                            // Only a box for the first text child is moved to the top edge and
                            // shortened by two. Every box is shifted right by one and narrowed by
                            // two.
                            if (first)
                            {
                                textbox.Top = 1;
                                textbox.Height -= 2;
                            }
                            textbox.Left += 1;
                            textbox.Width -= 2;

                            if (element.Format.BackColor.ARGBEquals(Color.Empty))
                                textbox.Fill.FillType = FillType.None;
                            else
                            {
                                textbox.Fill.FillType = FillType.Solid;
                                textbox.Fill.SolidFill.Color = element.Format.BackColor;
                            }
                            textbox.Font.Color = element.Format.ForeColor;
                            textbox.Line.FillType = FillType.None;
                            textbox.TextHorizontalAlignment =
                                ConvertHorizontalAlignment(element.Format.HorizontalAlignment);

                            textbox.TextBody.TextAlignment.TopMarginPt = 0;
                            textbox.TextBody.TextAlignment.RightMarginPt = 0;
                            textbox.TextBody.TextAlignment.LeftMarginPt = 0;
                            textbox.TextBody.TextAlignment.BottomMarginPt = 0;

                            // The box's runs come from the sized child's own children, with that
                            // child as the parent for CreateString's first-child check.
                            var boxConformStrings = new System.Collections.Generic.List<Tuple<string, TsFormat>>();
                            foreach (var childElement2 in element.ChildElements)
                            {
                                boxConformStrings.Add(CreateString(element, childElement2, c, style));
                            }
                            SetTextToTextBox(textbox, boxConformStrings);
                            first = false;
                            continue;
                        }
                        excelConformStrings.Add(CreateString(ele, childElement, c, style));
                        first = false;
                    }
                }
                // Runs are written even when the list is empty, so a cell whose children hold no
                // text element gets an empty string.
                SetTextToCell(c, excelConformStrings);
            }
            else
            {
                // Line breaks, literal backslash sequences and vertical tabs all become "\n", and
                // tabs become five spaces. Any "\n" left turns on wrapped text in the style.
                astr = astr.Replace(Environment.NewLine, "\n");
                astr = astr.Replace("\\n", "\n");
                astr = astr.Replace("\\v", "\n");
                astr = astr.Replace("\v", "\n");
                astr = astr.Replace("\\t", "     ");
                astr = astr.Replace("\t", "     ");
                if (ele.Format.Capitalized)
                    astr = astr.ToUpper();
                if (astr.Contains("\n"))
                    style.IsTextWrapped = true;
                c.PutValue(astr);
            }
        }

        /// <summary>
        /// Writes all runs as one value, then gives each run its own font by character range: runs
        /// "Ab" and "cde" cover characters 0–1 and 2–4. Empty runs are skipped, which keeps the
        /// offsets right because they add no characters.
        /// </summary>
        private static void SetTextToCell(Cell c, System.Collections.Generic.List<Tuple<string, TsFormat>> excelConformStrings)
        {
            string text = excelConformStrings.JoinToString(string.Empty, a => a.Item1);
            c.PutValue(text);

            int startIndex = 0;
            foreach (var tuple in excelConformStrings)
            {
                if (string.IsNullOrEmpty(tuple.Item1) == false)
                {
                    var charFont = c.Characters(startIndex, tuple.Item1.Length).Font;
                    SetFont(tuple.Item2, charFont, false);
                    startIndex += tuple.Item1.Length;
                }
            }
        }
        /// <summary>
        /// Same run handling as SetTextToCell, with the joined text and per-run fonts going into a
        /// text box.
        /// </summary>
        private static void SetTextToTextBox(TextBox c, System.Collections.Generic.List<Tuple<string, TsFormat>> excelConformStrings)
        {
            
            string text = excelConformStrings.JoinToString(string.Empty, a => a.Item1);
            c.Text = text;

            int startIndex = 0;
            foreach (var tuple in excelConformStrings)
            {
                if (string.IsNullOrEmpty(tuple.Item1) == false)
                {
                    var charFont = c.Characters(startIndex, tuple.Item1.Length).Font;
                    SetFont(tuple.Item2, charFont, false);
                    startIndex += tuple.Item1.Length;
                }
            }
        }

        /// <summary>
        /// Builds one formatted run from a child, which must be a TextElement.
        /// </summary>
        private static Tuple<string,TsFormat> CreateString(IElement parentElement, IElement childElement, Cell c, Style style)
        {
            string text = string.Empty;
            // With OneLinePerTextElement set, a line child that is not the parent's first child
            // and is not FitText starts on a new line. For line children "A" and "B" the runs are
            // "A" and "\nB".
            if (parentElement.Doc.OneLinePerTextElement && ((TextElement)childElement).IsLine &&
                (childElement != parentElement.ChildElements[0]) && !childElement.Format.FitText)
            {
                text += "\n";
            }

            text += childElement.Text;
            text = text.Replace(Environment.NewLine, "\n");
            text = text.Replace("\\n", "\n");
            text = text.Replace("\\t", "     ");
            if (childElement.Format.Capitalized)
                text = text.ToUpper();
            if (text.Contains("\n"))
                style.IsTextWrapped = true;
            return new Tuple<string, TsFormat>(text, childElement.Format);
        }

        /// <summary>
        /// The Excel renderer offers no templates, and IsTemplateExtensionCorrect below accepts any
        /// file name.
        /// </summary>
        public bool SupportTemplates
        {
            get { return false; }
        }

        public bool IsTemplateExtensionCorrect(string templateFileName)
        {
            return true;
        }

        #region Im Excel Renderer nicht möglich

        /// <summary>
        /// Always throws NotSupportedException, matching SupportsRemoveEmptyParagraphs being false.
        /// </summary>
        public void RemoveEmptyParagraphs()
        {
            throw new NotSupportedException();
        }

        public bool SupportsRemoveEmptyParagraphs
        {
            get { return false; }
        }

        #endregion

        public bool CalculateFormulaAndWriteResultInCell { get; set; }
    }
}

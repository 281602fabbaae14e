/*
 * Writes a footer element into the primary footer of the target Aspose document. Each line holds a
 * left, a centre and a right text, separated by tab characters and placed by tab stops at the left
 * edge, the middle and the right edge of the text width. The number of lines is the length of the
 * longest of the three lists. Bracketed tokens [Date], [Page] and [Pages] become Word fields, and
 * other text is written in the footer's own format. When the element asks for a separator, a top
 * border is drawn over the first line.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Linq;
using System.Text.RegularExpressions;
using Aspose.Words;
using Jalbeno.Framework.Document;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Framework.Aspose.Word.TsDocumentRenderer
{
    using Document = global::Aspose.Words.Document;

    internal class FooterElementRenderer : IFooterElementRenderer
    {
        /// <summary>
        /// The Aspose document that every Render call writes into.
        /// </summary>
        private Document m_doc;
        /// <summary>
        /// Matches a key of word characters in square brackets, such as [Page]. Only the whole
        /// match is used, not the named group.
        /// </summary>
        private const string MatchPattern = @"(\[(?<key>\w+)\])";

        public FooterElementRenderer(Document doc)
        {
            m_doc = doc;
        }

        public void Render(IElement element)
        {
            // A null element, or any element that is not a FooterElement, is rejected before the
            // document is changed.
            if (element == null || !(element is FooterElement))
            {
                throw new ArgumentException("element ist null oder nicht vom Typ FooterElement");
            }
            var tsDoc = element.Doc;
            var footerElement = (element as FooterElement);
            var db = new DocumentBuilder(m_doc);
            // A new builder starts at the beginning of the document, so this targets the primary
            // footer of the first section.
            db.MoveToHeaderFooter(HeaderFooterType.FooterPrimary);
            // Example: 2 left, 1 middle and 3 right entries give 3 lines. A missing entry leaves
            // its column empty but keeps its tab.
            var lineCount = Math.Max(footerElement.Right.Count, footerElement.Middle.Count);
            lineCount = Math.Max(lineCount, footerElement.Left.Count);
            TabStop tabL, tabC, tabR;
            // The three tab stops are built once, and the same instances are added to every line.
            CreateTabStopSamples(tsDoc, out tabL, out tabC, out tabR);


            for (var linenumber = 0; linenumber < lineCount; linenumber++)
            {
                // Tabstops
                db.ParagraphFormat.TabStops.Add(tabL);
                db.ParagraphFormat.TabStops.Add(tabC);
                db.ParagraphFormat.TabStops.Add(tabR);
                // The border settings are applied only while the first line is being written.
                if (linenumber == 0 && footerElement.Seperator)
                {
                    db.ParagraphFormat.Borders.Top.Color = System.Drawing.Color.Black;
                    db.ParagraphFormat.Borders.Top.LineWidth = ts_Convert.MillimetersToPoint(0.5);
                    db.ParagraphFormat.Borders.Top.LineStyle = LineStyle.Single;
                }
                if (footerElement.Left.Count > linenumber)
                {
                    // Overwrites the text element's own format with the footer's format, so the
                    // per-item formats are not used in the footer.
                    footerElement.Left[linenumber].Format = footerElement.Format;
                    CreateParagraphPart(footerElement.Left[linenumber], db);
                }
                // The tab is written even when the left text is missing, so the middle and right
                // texts still land on their stops.
                db.Write("\t");
                if (footerElement.Middle.Count > linenumber)
                {
                    footerElement.Middle[linenumber].Format = footerElement.Format;
                    CreateParagraphPart(footerElement.Middle[linenumber], db);
                }
                db.Write("\t");
                if (footerElement.Right.Count > linenumber)
                {
                    footerElement.Right[linenumber].Format = footerElement.Format;
                    CreateParagraphPart(footerElement.Right[linenumber], db);
                }
                // Adds a paragraph break after every line except the last, so no empty paragraph
                // is left at the end.
                if (linenumber < lineCount - 1)
                {
                    db.InsertParagraph();
                }
            }
        }

        private void CreateTabStopSamples(TsDocument tsDoc, out TabStop tabL, out TabStop tabC, out TabStop tabR)
        {
            var size = ts_Convert.GetPaperSizeByPaperKind(tsDoc.PaperKind);
             // Computes the usable width in millimetres: the paper width, or the height in
             // landscape, converted from hundredths of an inch, minus both margins. Example: 800
             // hundredths is 203.2 mm, and with 20 mm margins each side the width is 163.2 mm.
             var breitemm = ts_Convert.HundredthsOfInchToMillimeters(tsDoc.Landscape ? size.Height : size.Width) - tsDoc.PageMargins.Left - tsDoc.PageMargins.Right;
            double tabLposition = 0;
            // The centre stop sits at half the usable width (81.6 mm in the example) and the right
            // stop at the full width, both converted to points.
            double tabCposition = ts_Convert.MillimetersToPoint(breitemm / 2.0);
            double tabRposition = ts_Convert.MillimetersToPoint(breitemm);
            tabL = new TabStop(tabLposition, TabAlignment.Left, TabLeader.None);
            tabC = new TabStop(tabCposition, TabAlignment.Center, TabLeader.None);
            tabR = new TabStop(tabRposition, TabAlignment.Right, TabLeader.None);
        }

        private void CreateParagraphPart(TextElement te, DocumentBuilder builder)
        {
            string[] patterns = { "[Date]", "[Page]", "[Pages]" };
            // Example: "Page [Page] of [Pages]" splits into "Page ", "[Page]", " of " and
            // "[Pages]". The regex ignores case, but the lookup in patterns does not, so "[page]"
            // is written as literal text.
            var matches = Regex.Matches(te.Text, MatchPattern, RegexOptions.IgnoreCase);
            var parts = new List<string>();
            int startIndex = 0;
            foreach (Match match in matches)
            {
                // When a token comes first or two tokens touch, an empty text part is added, and
                // writing it adds no characters.
                parts.Add(te.Text.Substring(startIndex, match.Index - startIndex));
                parts.Add(te.Text.Substring(match.Index, match.Length));
                startIndex = match.Index + match.Length;
            }
            if (startIndex < te.Text.Length)
            {
                parts.Add(te.Text.Substring(startIndex));
            }
            foreach (string part in parts)
            {
                if (patterns.Contains(part))
                {
                    CreateField(builder, part);
                }
                else
                {
                    // Sets the builder font from the element's format before each plain part.
                    // Passing no document turns template-font use off and keeps the back colour.
                    RendererFactory.FontToAsposeWordFont(builder.Font, te.Format, null);
                    builder.Write(part);
                }
            }
        }

        private void CreateField(DocumentBuilder db, string s)
        {
            // Inserts the field with no precomputed result: CREATEDATE shows the creation date,
            // PAGE the current page number and NUMPAGES the page count. Any other string inserts
            // nothing.
            switch (s)
            {
                case "[Date]":
                    {
                        db.InsertField("CREATEDATE", string.Empty);
                        break;
                    }
                case "[Page]":
                    {
                        db.InsertField("PAGE", string.Empty);
                        break;
                    }
                case "[Pages]":
                    {
                        db.InsertField("NUMPAGES", string.Empty);
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
        }
    }
}

/*
 * Writes a header element into the primary header of the last section of the target document, one
 * paragraph per line. Each line holds left, centre and right texts separated by tabs and placed by
 * three tab stops spanning the text width. The tokens [Date], [Page] and [Pages] become
 * CREATEDATE, PAGE and NUMPAGES fields, and other text keeps each text element's own format.
 * PageBreakElementRenderer calls this right after a new-page section break, so the header lands in
 * that new section.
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

    public class HeaderElementRenderer : IHeaderElementRenderer
    {
        private Document m_doc;
        /// <summary>
        /// Uses the same bracket pattern as the footer renderer; only whole matches are compared.
        /// </summary>
        private const string MatchPattern = @"(\[(?<key>\w+)\])";

        public HeaderElementRenderer(Document doc)
        {
            m_doc = doc;
        }

        public void Render(IElement element)
        {
            // A null element, or one that is not a HeaderElement, throws before anything is
            // written.
            if (element == null || !(element is HeaderElement))
            {
                throw new ArgumentException("element ist null oder nicht vom Typ FooterElement");
            }
            var tsDoc = element.Doc;
            var headerElement = (element as HeaderElement);
            var db = new DocumentBuilder(m_doc);
            // Moving to the document end first puts the builder in the last section, so the header
            // goes into that section rather than the first.
            db.MoveToDocumentEnd();
            db.MoveToHeaderFooter(HeaderFooterType.HeaderPrimary);
            // Example: 1 left, 0 middle and 2 right entries give 2 lines, and the second line
            // holds only the right text.
            var lineCount = Math.Max(headerElement.Right.Count, headerElement.Middle.Count);
            lineCount = Math.Max(lineCount, headerElement.Left.Count);

            TabStop tabL, tabC, tabR;
            // The tab stops come from the whole document's paper kind, orientation and margins,
            // not from the section that receives the header.
            CreateTabStopSamples(tsDoc, out tabL, out tabC, out tabR);
            for (var linenumber = 0; linenumber < lineCount; linenumber++)
            {
                // Tabstops
                db.ParagraphFormat.TabStops.Add(tabL);
                db.ParagraphFormat.TabStops.Add(tabC);
                db.ParagraphFormat.TabStops.Add(tabR);
                // Unlike the footer renderer, this keeps each text element's own format.
                if (headerElement.Left.Count > linenumber)
                {
                    CreateParagraphPart(headerElement.Left[linenumber], db);
                }
                db.Write("\t");
                if (headerElement.Middle.Count > linenumber)
                {
                    CreateParagraphPart(headerElement.Middle[linenumber], db);
                }
                db.Write("\t");
                if (headerElement.Right.Count > linenumber)
                {
                    CreateParagraphPart(headerElement.Right[linenumber], db);
                }
                // Adds no paragraph after the last line.
                if (linenumber < lineCount - 1)
                {
                    db.InsertParagraph();
                }
            }
        }

        private void CreateTabStopSamples(TsDocument tsDoc, out TabStop tabL, out TabStop tabC, out TabStop tabR)
        {
             var size = ts_Convert.GetPaperSizeByPaperKind(tsDoc.PaperKind);
             // Uses the paper height in landscape. Example: 1100 hundredths of an inch is 279.4
             // mm, minus the left and right margins.
             var breitemm = ts_Convert.HundredthsOfInchToMillimeters(tsDoc.Landscape ? size.Height : size.Width) - tsDoc.PageMargins.Left - tsDoc.PageMargins.Right;
            double tabLposition = 0;
            double tabCposition = ts_Convert.MillimetersToPoint(breitemm / 2.0);
            double tabRposition = ts_Convert.MillimetersToPoint(breitemm);
            tabL = new TabStop(tabLposition, TabAlignment.Left, TabLeader.None);
            tabC = new TabStop(tabCposition, TabAlignment.Center, TabLeader.None);
            tabR = new TabStop(tabRposition, TabAlignment.Right, TabLeader.None);
        }

        private void CreateParagraphPart(TextElement te, DocumentBuilder builder)
        {
            string[] patterns = { "[Date]", "[Page]", "[Pages]" };
            // Splits the text around bracketed keys. Only exact, case-matching [Date], [Page] or
            // [Pages] become fields.
            var matches = Regex.Matches(te.Text, MatchPattern, RegexOptions.IgnoreCase);
            var parts = new List<string>();
            int startIndex = 0;
            foreach (Match match in matches)
            {
                parts.Add(te.Text.Substring(startIndex, match.Index - startIndex));
                parts.Add(te.Text.Substring(match.Index, match.Length));
                startIndex = match.Index + match.Length;
            }
            if (startIndex < te.Text.Length)
            {
                parts.Add(te.Text.Substring(startIndex));
            }
            foreach (var part in parts)
            {
                if (patterns.Contains(part))
                {
                    CreateField(builder, part);
                }
                else
                {
                    // Without a document, template-font use is off and the back colour from
                    // te.Format is applied.
                    RendererFactory.FontToAsposeWordFont(builder.Font, te.Format, null);
                    builder.Write(part);
                }
            }
        }

        private void CreateField(DocumentBuilder db, string s)
        {
            // Inserts each field code with an empty result; an unlisted string inserts nothing.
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

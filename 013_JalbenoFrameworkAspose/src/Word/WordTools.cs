/*
 * Fills Word templates with data through Aspose.Words mail merge, and turns framework formatting
 * values (fonts, colors, tab stops, margins, paper sizes, border styles, alignment) into
 * Aspose.Words settings. A template is read from a path or a stream and, unless the caller asks
 * for the loaded document itself, its sections are copied into a fresh document. Region data from
 * the table converters is merged first, then any merge fields still left are filled from the main
 * converter, empty regions are stripped and the result is saved.
 * TemplateDocumentFieldMergingCallback puts one document's body into another at a "Content" field.
 * TransformImage sizes pictures for image fields, fitting them to an enclosing table cell or text
 * box when no size is given.
 */
using Common.Logging;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Resources;
using Aspose.Words;
using Aspose.Words.Drawing;
using Aspose.Words.Lists;
using Aspose.Words.MailMerging;
using Aspose.Words.Properties;
using Aspose.Words.Tables;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Conditions;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Document;
using Jalbeno.Framework.Enums;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Framework.Aspose.Word
{
    using Document = global::Aspose.Words.Document;
    using Font = global::Aspose.Words.Font;

    /// <summary>
    /// Merge callback that puts the body of a stored document in place of every merge field named
    /// "Content", compared without regard to case; it does nothing for any other field name.
    /// </summary>
    public class TemplateDocumentFieldMergingCallback : IFieldMergingCallback
    {
        /// <summary>
        /// Source document whose first section body is copied at each Content field; it is held by
        /// reference, so changes made to it before the merge show up in the copies.
        /// </summary>
        private Document m_doc;

        public TemplateDocumentFieldMergingCallback(Document doc)
        {
            m_doc = doc;
        }

        public void FieldMerging(FieldMergingArgs args)
        {
            if (args.FieldName.Equals("Content", StringComparison.OrdinalIgnoreCase))
            {
                // The field start is an inline node, so its paragraph is the anchor; the copied
                // nodes go into that paragraph's parent at the paragraph's own position.
                Paragraph paragraph = ((Inline)(args.Field).Start).ParentParagraph;

                CompositeNode parentNode = paragraph.ParentNode;
                // Inserting at this index pushes the field's paragraph down. Example: the
                // paragraph sits at index 2, the first copy is inserted at 2 and the paragraph
                // moves to 3, the next copy goes to 3, and so on.
                int insertIndex = parentNode.GetChildNodes(NodeType.Any, false).IndexOf(paragraph);

                // Only the direct children of the first section's body are copied; headers,
                // footers and any later sections of the source are not.
                foreach (CompositeNode node in m_doc.Sections[0].Body.GetChildNodes(NodeType.Any, false))
                {
                    // Nodes of another document cannot be inserted as they are, so each one is
                    // deep-copied into the target document's context first.
                    var insertNode = args.Document.ImportNode(node, true);
                    parentNode.GetChildNodes(NodeType.Any, false).Insert(insertIndex, insertNode);
                    // Moving the index forward keeps the copies in source order, all of them ahead
                    // of the field's paragraph.
                    insertIndex++;
                }
                // Removing the field happens only after the insertion; its paragraph stays and now
                // follows the inserted content.
                args.Field.Remove();
            }
        }

        /// <summary>
        /// Image fields get no special handling from this callback.
        /// </summary>
        public void ImageFieldMerging(ImageFieldMergingArgs args)
        {
        }
    }

    [PublicAPI]
    public static partial class WordTools
    {

        /// <summary>
        /// Runs once, before the first use of any WordTools member, so the license is loaded before
        /// any document is created.
        /// </summary>
        static WordTools()
        {
            AsposeTools.LoadLicense();
        }

        /// <summary>
        /// Opens the template path as a stream and disposes of it once the stream overload has
        /// finished with it.
        /// </summary>
        public static void CreateMailMergeDocument(string document, string template, string tableName, IConverter data, IMailMergeRegionConverterFactory factory)
        {
            using (Stream converterStream = GetStream(template))
            {
                CreateMailMergeDocument(document, converterStream, tableName, data, factory);
            }
        }

        /// <summary>
        /// Stellt die Hauptmethode zur Erstellung der Ausgabedatei dar.
        /// Die Vorlage wird aus templatePath gelesen, die Ausgabedatei unter targetPath abgespeichert.
        /// </summary>
        /// <param name="templatePath">Der Name der Vorlagendatei</param>
        /// <param name="tableName">Der Name im Template</param>
        /// <param name="maindata">Der Converter des Documents</param>
        /// <param name="targetPath">Der Name des Ausgabedokuments</param>
        /// <param name="tableConverter">Die Columns Definition um DataSources abzurufen</param>
        public static void DoMailMerge(string templatePath, string tableName, IConverter maindata, string targetPath, IDictionary<string, IConverter> tableConverter, IConverterContext converterContext = null)
        {
            // The stream is disposed when the stream overload returns, whether it succeeds or
            // throws.
            using (Stream converterStream = GetStream(templatePath))
            {
                DoMailMerge(converterStream, tableName, maindata, targetPath, tableConverter, converterContext);
            }
        }

        /// <summary>
        /// Für jeden Eintrag in tableConverter wird die gleichnamige Region gefüllt,
        /// danach werden die übrigen Felder aus maindata gefüllt und leere Regionen entfernt.
        /// </summary>
        public static void DoMailMerge(Stream templateStream, string tableName, IConverter maindata, string targetPath, IDictionary<string, IConverter> tableConverter, IConverterContext converterContext = null)
        {
            AsposeTools.LoadLicense();

            // With the default flag the template's sections are copied into a new document.
            Document doc = CreateNewDocumentFromTemplate(templateStream);

            // One field handler and one node-changing handler serve every region merge, and the
            // same field handler is then reused for the main merge.
            var mailMergeFieldHandler = new ConverterFilterMergeFieldHandler(true);
            var converterFilterMergeFieldNodeChangingHandler = new ConverterFilterMergeFieldNodeChangingHandler();
            if (tableConverter != null)
            {
                foreach (KeyValuePair<string, IConverter> keyValuePair in tableConverter)
                {
                    // Each dictionary key is used both as the region name and as the data source's
                    // table name. The factory lambda captures the current entry, so it builds the
                    // data source for that entry.
                    MailMergeWithRegions(doc, keyValuePair.Key, () => new FieldConverterDataSource(keyValuePair.Value, keyValuePair.Key, converterContext),
                        mailMergeFieldHandler, converterFilterMergeFieldNodeChangingHandler);
                }
            }

            // After the region merges, any merge field still left in the document counts here; if
            // none remain, maindata is neither reset nor read.
            bool anyFoundMergeFields = doc.MailMerge.GetFieldNames().Count() != 0;
            if (anyFoundMergeFields)
            {
                // Rewinds the main converter so the merge reads it from the start.
                maindata.Reset();
                // Runs without the node-changing handler that the region merges use.
                ExecuteMailMerge(doc, new FieldConverterDataSource(maindata, tableName), mailMergeFieldHandler);
            }

            // Overrides the creation time taken from the template with the current local time.
            doc.BuiltInDocumentProperties.CreatedTime = DateTime.Now;
            // Runs after all merges, so regions that got no data are taken out of the saved
            // output.
            doc.Accept(new RemoveEmptyRegions());
            Save(doc, targetPath);
        }

        /// <summary>
        /// Same as the stream-based load, but logs each step; AttachedTemplate is set only on the
        /// copy path, because the flag branch returns the loaded document before that point.
        /// </summary>
        private static Document CreateNewDocumentFromTemplate(string template, ILog log, bool createDocumentFromTemplate = false)
        {
            /*
             * We cannot just open file from template, because
             * some fields and other objects can refer to absolute
             * tamplate file path (using attached template)
             * and there it will throw System.IO.FileNotFoundException exception,
             * if template will be deleted latter
             *
             * Since I could not find a way how to force
             * relative reference, I decided to use this solution:
             * I am opening document as stream
             */
            using (FileStream rawStream = File.OpenRead(template))
            {
                log.Info($"CreateNewDocumentFromTemplate - template: {template}");
                Document doc = new Document(rawStream);
                log.Info($"CreateNewDocumentFromTemplate - temp.OriginalFileName: {doc.OriginalFileName}");

                if (createDocumentFromTemplate)
                {
                    log.Info($"CreateNewDocumentFromTemplate - document is created using template");
                    return doc;
                }

                // A new Document starts with one empty default section; clearing it leaves only
                // the imported template sections.
                Document newDoc = new Document();
                newDoc.Sections.Clear();
                foreach (Section section in doc.Sections)
                {
                    // KeepSourceFormatting imports each section with the template's own styles and
                    // formatting.
                    newDoc.Sections.Add(newDoc.ImportNode(section, true, ImportFormatMode.KeepSourceFormatting));
                }

                // Records the template path on the copy; it is a path string, and nothing is read
                // from that path here.
                newDoc.AttachedTemplate = template;
                log.Info($"CreateNewDocumentFromTemplate - doc.AttachedTemplate: {newDoc.AttachedTemplate}");
                return newDoc;
            }
        }

        /// <summary>
        /// Unlike the logging overload, this sets AttachedTemplate on both paths, including when
        /// the loaded document is returned as it is.
        /// </summary>
        private static Document CreateNewDocumentFromTemplate(string template, bool createDocumentFromTemplate = false)
        {
            /*
             * We cannot just open file from template, because
             * some fields and other objects can refer to absolute
             * tamplate file path (using attached template)
             * and there it will throw System.IO.FileNotFoundException exception,
             * if template will be deleted latter
             *
             * Since I could not find a way how to force
             * relative reference, I decided to use this solution:
             * I am opening document as stream
             */
            using (FileStream rawStream = File.OpenRead(template))
            {
                Document newDoc = CreateNewDocumentFromTemplate(rawStream, createDocumentFromTemplate);

                newDoc.AttachedTemplate = template;
                return newDoc;
            }
        }

        /// <summary>
        /// The stream is read but not closed here; the caller owns it and must dispose of it.
        /// </summary>
        public static Document CreateNewDocumentFromTemplate(Stream stream, bool createDocumentFromTemplate = false)
        {
            Document loadedDoc = new Document(stream);
            // With the flag set, the loaded document is returned directly, with everything it
            // carries.
            if (createDocumentFromTemplate)
            {
                return loadedDoc;
            }

            Document newDoc = new Document();
            newDoc.Sections.Clear();
            // Only sections are carried over into the new document.
            foreach (Section section in loadedDoc.Sections)
            {
                newDoc.Sections.Add(newDoc.ImportNode(section, true, ImportFormatMode.KeepSourceFormatting));
            }

            return newDoc;
        }


        /// <summary>
        /// Walks forward from a field start through siblings and removes nodes up to and including
        /// the FieldEnd. Runs that follow the separator are kept, so the field's displayed result
        /// stays as plain text. Example: FieldStart, Run(code), FieldSeparator, Run("abc"),
        /// FieldEnd leaves only Run("abc").
        /// </summary>
        private static void RemoveFormField(Node fieldStart)
        {
            // Becomes true at the separator and stays true, so code runs before it are deleted and
            // result runs after it are kept.
            bool isAfterSeparator = false;

            Node curNode = fieldStart;

            while (true)
            {
                // Read before the removal, because a removed node no longer has a sibling or parent.
                Node nextNode = curNode.NextSibling;
                CompositeNode curParent = curNode.ParentNode;

                if (curNode.NodeType == NodeType.FieldSeparator)
                    isAfterSeparator = true;

                // Non-Run nodes after the separator are still removed, as are all nodes before it.
                if ((isAfterSeparator == false) || (curNode.NodeType != NodeType.Run))
                    curNode.Remove();

                // Once we encounter FieldEnd we are done
                if (curNode.NodeType == NodeType.FieldEnd)
                    break;

                if (nextNode != null)
                {
                    curNode = nextNode;
                }
                else
                {
                    // No more siblings. Try to move to the next node in a next paragraph
                    CompositeNode nextPara = (CompositeNode)curParent.NextSibling;
                    // When the paragraph runs out, the walk moves on to the parent's next sibling.
                    // The field must end in a later sibling; the walk needs such a following node
                    // to exist and fails once it reaches null.
                    curNode = nextPara.FirstChild;
                    while (curNode == null)
                    {
                        // Paragraph can be empty and not have any nodes, move to the next one if we cannot find any child nodes.
                        nextPara = (CompositeNode)nextPara.NextSibling;
                        curNode = nextPara.FirstChild;
                    }
                }
            }
        }

        /// <summary>
        /// Empty or null input gives Doc. Otherwise the extension is upper-cased and compared with
        /// each string that ts_Tools.EnumToList pairs with a SaveFormat member; the first match
        /// wins, and no match also gives Doc.
        /// </summary>
        public static SaveFormat GetFormatByExtension(string extension)
        {
            if (String.IsNullOrEmpty(extension))
                return SaveFormat.Doc;


            foreach (var pair in ts_Tools.EnumToList<SaveFormat>())
            {
                if (pair.Value.ToUpper() == extension.ToUpper())
                    return pair.Key;
            }

            return SaveFormat.Doc;
        }

        /// <summary>
        /// Makes sure the quote-escaping, image and HTML handlers are part of the merge callback.
        /// Checks compare exact types, so a subclass of one of these handlers counts as a foreign
        /// callback and gets wrapped.
        /// </summary>
        [NotNull]
        private static IFieldMergingCallback EnsureDefaultFieldMergingCallbacksIncluded([CanBeNull] IFieldMergingCallback fieldMergingCallback)
        {
            // No callback at all: all three default handlers in a new composite.
            if (fieldMergingCallback == null)
            {
                return new ComposedFieldMergingCallback
                {
                    Callbacks =
                    {
                        new EscapeDoubleQuotesHandler(),
                        new ImageFieldMergingCallback(),
                        new HtmlHandler()
                    }
                };
            }
            // A lone quote-escaping handler stays first, with the image and HTML handlers after
            // it.
            if (fieldMergingCallback.GetType() == typeof(EscapeDoubleQuotesHandler))
            {
                return new ComposedFieldMergingCallback
                {
                    Callbacks =
                    {
                        fieldMergingCallback,
                        new ImageFieldMergingCallback(),
                        new HtmlHandler()
                    }
                };
            }
            // A lone image callback is joined only by the quote-escaping handler; no HtmlHandler
            // is added in this case.
            if (fieldMergingCallback.GetType() == typeof(ImageFieldMergingCallback))
            {
                return new ComposedFieldMergingCallback
                {
                    Callbacks =
                    {
                        fieldMergingCallback,
                        new EscapeDoubleQuotesHandler()
                    }
                };
            }
            // A lone HtmlHandler stays first, followed by the quote-escaping and image handlers.
            if (fieldMergingCallback.GetType() == typeof(HtmlHandler))
            {
                return new ComposedFieldMergingCallback
                {
                    Callbacks =
                    {
                        fieldMergingCallback,
                        new EscapeDoubleQuotesHandler(),
                        new ImageFieldMergingCallback()
                    }
                };
            }
            // Any other non-composite callback runs first, with all three defaults after it.
            if (fieldMergingCallback.GetType() != typeof(ComposedFieldMergingCallback))
            {
                return new ComposedFieldMergingCallback
                {
                    Callbacks =
                    {
                        fieldMergingCallback,
                        new EscapeDoubleQuotesHandler(),
                        new ImageFieldMergingCallback(),
                        new HtmlHandler()
                    }
                };
            }
            // An existing composite is changed in place rather than copied, and only missing
            // defaults are appended, so calling this twice adds nothing the second time.
            ComposedFieldMergingCallback composedFieldMergingCallback = (ComposedFieldMergingCallback)fieldMergingCallback;
            if (composedFieldMergingCallback.Callbacks.All(c => c.GetType() != typeof(EscapeDoubleQuotesHandler)))
            {
                composedFieldMergingCallback.Callbacks.Add(new EscapeDoubleQuotesHandler());
            }
            if (composedFieldMergingCallback.Callbacks.All(c => c.GetType() != typeof(ImageFieldMergingCallback)))
            {
                composedFieldMergingCallback.Callbacks.Add(new ImageFieldMergingCallback());
            }
            if (composedFieldMergingCallback.Callbacks.All(c => c.GetType() != typeof(HtmlHandler)))
            {
                composedFieldMergingCallback.Callbacks.Add(new HtmlHandler());
            }
            return composedFieldMergingCallback;
        }

        /// <summary>
        /// Region merge with no field handler and no node-changing handler.
        /// </summary>
        public static void MailMergeWithRegions(Document document, [Localizable(false)] string tableName, Func<IMailMergeDataSource> createDataSourceCallback)
        {
            MailMergeWithRegions(document, tableName, createDataSourceCallback, null, null);
        }

        /// <summary>
        /// Applies the font name and clears AllCaps.
        /// </summary>
        public static void SetWordFontFont(Font wordFont, System.Drawing.Font font)
        {
            WordTools.SetWordFontFont(wordFont, font, false, false);
        }



        /// <summary>
        /// AllCaps is always written, so passing false turns it off. Underline maps only to Single
        /// or None, so any Word underline style other than these is replaced. The name is left as
        /// it was when ignoreName is true.
        /// </summary>
        public static void SetWordFontFont(Font wordFont, System.Drawing.Font font, bool capitalize, bool ignoreName)
        {
            if (!ignoreName)
            {
                wordFont.Name = font.Name;
            }
            wordFont.Bold = font.Bold;
            wordFont.Italic = font.Italic;
            wordFont.Size = (double)font.Size;
            wordFont.StrikeThrough = font.Strikeout;
            wordFont.AllCaps = capitalize;
            if (font.Underline)
            {
                wordFont.Underline = Underline.Single;
            }
            else
            {
                wordFont.Underline = Underline.None;
            }
        }

        public static void SetWordFontColors(Font wordFont, Color? backColor, Color? foreColor)
        {
            // Backgrounds are compared by ARGB value, so any fully opaque white, named or built
            // from numbers, leaves the shading untouched, as does null.
            if (backColor.HasValue && backColor.Value.ToArgb() != Color.White.ToArgb())
            {
                wordFont.Shading.BackgroundPatternColor = backColor.Value;
            }

            if (foreColor.HasValue)
            {
                wordFont.Color = foreColor.Value;
            }
        }

        public static global::Aspose.Words.TabStop CreateTabStop(Tabstop tab)
        {
            // The tab position is given in millimetres and converted to points.
            global::Aspose.Words.TabStop wordTab = new global::Aspose.Words.TabStop(ts_Convert.MillimetersToPoint(tab.Position));

            // Fill and alignment values without a case keep whatever the TabStop constructor set.
            switch (tab.FillCharacter)
            {
                case FillCharacter.NoCharacter:
                    wordTab.Leader = TabLeader.None;
                    break;
                case FillCharacter.Dots:
                    wordTab.Leader = TabLeader.Dots;
                    break;
                case FillCharacter.Hyphen:
                    wordTab.Leader = TabLeader.Dashes;
                    break;
                case FillCharacter.Underline:
                    wordTab.Leader = TabLeader.Line;
                    break;
            }

            switch (tab.Alignment)
            {
                case TabstopAlignment.left:
                    wordTab.Alignment = TabAlignment.Left;
                    break;
                case TabstopAlignment.center:
                    wordTab.Alignment = TabAlignment.Center;
                    break;
                case TabstopAlignment.right:
                    wordTab.Alignment = TabAlignment.Right;
                    break;
                case TabstopAlignment.decimals:
                    wordTab.Alignment = TabAlignment.Decimal;
                    break;
            }
            return wordTab;
        }
        /// <param name="paperKind"></param>
        /// <param name="margins">margins in Millimeter</param>
        public static void PageSetup(Document doc, [CanBeNull] TsPageMargins margins, bool? landscape, PaperKind? paperKind, int printLayoutColumns = 1)
        {
            // Margins are converted and the paper size looked up once, then applied to every
            // section. A column count of 1 or less leaves each section's columns as they were.
            TsPageMargins marginsInPoints = null;
            if (margins != null)
            {
                marginsInPoints = ConvertMarginsFromMillimetersToPoints(margins);
            }

            Point? paperDimensions = null;
            if (paperKind.HasValue)
            {
                paperDimensions = ts_Convert.GetPaperSizeDimensions(paperKind.Value);
            }

            foreach (Section section in doc.Sections)
            {
                SectionSetup(section, marginsInPoints, landscape, paperDimensions);
                if (printLayoutColumns > 1)
                {
                    section.PageSetup.TextColumns.SetCount(printLayoutColumns);
                }
            }
        }

        /// <summary>
        /// Returns a new object; the millimetre input is not changed.
        /// </summary>
        public static TsPageMargins ConvertMarginsFromMillimetersToPoints(TsPageMargins margins)
        {
            return new TsPageMargins
            {
                Top = ts_Convert.MillimetersToPoint(margins.Top),
                Bottom = ts_Convert.MillimetersToPoint(margins.Bottom),
                Left = ts_Convert.MillimetersToPoint(margins.Left),
                Right = ts_Convert.MillimetersToPoint(margins.Right)
            };
        }

        /// <param name="paperKind"></param>
        /// <param name="margins">margins in Millimeter</param>
        public static void SectionSetup([NotNull] Section section, [CanBeNull] TsPageMargins margins, bool? landscape, PaperKind? paperKind)
        {
            // Single-section version of PageSetup, with the same millimetre-to-point conversion
            // and paper lookup.
            TsPageMargins marginsInPoints = null;
            if (margins != null)
            {
                marginsInPoints = ConvertMarginsFromMillimetersToPoints(margins);
            }

            Point? paperDimensions = null;
            if (paperKind.HasValue)
            {
                paperDimensions = ts_Convert.GetPaperSizeDimensions(paperKind.Value);
            }

            SectionSetup(section, marginsInPoints, landscape, paperDimensions);
        }

        /// <param name="marginsInPoints">Page Margins in Points</param>
        /// <param name="paperDimensions">Values in 1/10 Millimeter</param>
        public static void SectionSetup([NotNull] Section section, [CanBeNull] TsPageMargins marginsInPoints, bool? landscape, [CanBeNull] Point? paperDimensions)
        {
            // Each null or empty argument leaves the matching section setting as it is.
            if (marginsInPoints != null)
            {
                section.PageSetup.BottomMargin = marginsInPoints.Bottom;
                section.PageSetup.TopMargin = marginsInPoints.Top;
                section.PageSetup.LeftMargin = marginsInPoints.Left;
                section.PageSetup.RightMargin = marginsInPoints.Right;
            }

            if (paperDimensions.HasValue)
            {
                // Width and height are written while the section is portrait, and the former
                // orientation is then put back, so the paper size is given in portrait terms and
                // the section keeps its orientation.
                Orientation orientation = section.PageSetup.Orientation;
                section.PageSetup.Orientation = Orientation.Portrait;

                // Paper dimensions are in tenths of a millimetre, so the converted value is
                // divided by 10. Example: X = 2100 stands for 210 mm.
                section.PageSetup.PageWidth = ts_Convert.MillimetersToPoint(paperDimensions.Value.X) / 10.0;
                section.PageSetup.PageHeight = ts_Convert.MillimetersToPoint(paperDimensions.Value.Y) / 10.0;

                section.PageSetup.Orientation = orientation;
            }

            if (landscape.HasValue)
            {
                // Applied last, so an explicit landscape flag overrides the orientation restored
                // above.
                section.PageSetup.Orientation = landscape.Value ? Orientation.Landscape : Orientation.Portrait;
            }
        }

        public static void SetWordFont(Font wordFont, FontFormat font)
        {
            // An empty font family means the Word font keeps its current name.
            var ignoreName = String.IsNullOrEmpty(font.Font.FontFamily);
            WordTools.SetWordFontFont(wordFont, font.Font.GetFont(), font.Font.GetCapitalized(), ignoreName);
            // Color.Empty is passed instead of null, so both colors are always assigned. A missing
            // back color becomes Color.Empty, whose ARGB value 0 is not white, so the shading is
            // set to it; a missing fore color sets the font color to Color.Empty.
            WordTools.SetWordFontColors(wordFont, font.BackColor ?? Color.Empty, font.ForeColor ?? Color.Empty);
        }

        public static LineStyle ConvertTsBorderStyleToLineStyle(this TsBorder.TsBorderStyle style)
        {
            switch (style)
            {
                case TsBorder.TsBorderStyle.BsSingle:
                    return LineStyle.Single;
                case TsBorder.TsBorderStyle.BsDouble:
                    return LineStyle.Double;
                // Triple has no direct line-style case here and maps to Dot.
                case TsBorder.TsBorderStyle.BsTriple:
                    return LineStyle.Dot;
                default:
                    // Any unlisted style means no border line.
                    return LineStyle.None;
            }
        }

        public static ParagraphAlignment TSFormatAlignToParagraphAlign(this HAlign tsFormatAlign)
        {
            switch (tsFormatAlign)
            {
                case HAlign.haCenter:
                    return ParagraphAlignment.Center;
                case HAlign.haLeft:
                    return ParagraphAlignment.Left;
                case HAlign.haRight:
                    return ParagraphAlignment.Right;
                default:
                    // Unknown alignments fall back to left.
                    return ParagraphAlignment.Left;
            }
        }

        public static void WriteToTemplate(Document doc, Document templateDoc, IConverter converter)
        {
            // The callback puts doc's first-section body at each Content field of the template,
            // while other fields are filled from converter.
            var mergeFieldHandler = new TemplateDocumentFieldMergingCallback(doc);
            var datasource = new FieldConverterDataSource(converter, String.Empty);

            ExecuteMailMerge(templateDoc, datasource, mergeFieldHandler);

            // Copies doc's custom properties into the template, keeping the type for Boolean,
            // DateTime, Double and Number; every other type is added as its string form.
            foreach (DocumentProperty property in doc.CustomDocumentProperties)
            {
                switch (property.Type)
                {
                    case PropertyType.Boolean:
                        {
                            templateDoc.CustomDocumentProperties.Add(property.Name, (property.ToBool()));
                            break;
                        }
                    case PropertyType.DateTime:
                        {
                            templateDoc.CustomDocumentProperties.Add(property.Name, (property.ToDateTime()));
                            break;
                        }
                    case PropertyType.Double:
                        {
                            templateDoc.CustomDocumentProperties.Add(property.Name, (property.ToDouble()));
                            break;
                        }
                    case PropertyType.Number:
                        {
                            templateDoc.CustomDocumentProperties.Add(property.Name, property.ToInt());
                            break;
                        }
                    default:
                        {
                            templateDoc.CustomDocumentProperties.Add(property.Name, property.ToString());
                            break;
                        }
                }
            }
        }

        /// <param name="preferredWidth">macht unsere Bilder auf fixed width</param>
        /// <param name="preferredHeight">if preferredHeight is null the image will be resized and keep its ratio acording to the preferredwidth</param>
        public static ImageMergingData TransformImage([CanBeNull]CompositeNode parentNode, Image image, int? preferredWidth, int? preferredHeight, bool keepRatio, bool noShrink, bool disableAdjustOnAncestor = false,
                                                      bool disableZooming = false)
        {
            // Both image and target sizes are handled in points from here on, using each axis's
            // own resolution.
            double imageWidthInPoints = ConvertUtil.PixelToPoint(image.Width, image.HorizontalResolution);
            double imageHeightInPoints = ConvertUtil.PixelToPoint(image.Height, image.VerticalResolution);
            // -1 means no size came from an enclosing cell or text box.
            double adjustWidth = -1, adjustHeight = -1;

            // Fitting to an enclosing container is used only when neither preferred size is given
            // and fitting is not disabled; the lookup also clears the container's padding.
            if (parentNode != null && !disableAdjustOnAncestor && !preferredHeight.HasValue && !preferredWidth.HasValue)
            {
                var ancestorSize = GetImageFieldAncestorSizeAndPrepareForInsert(parentNode);
                if (ancestorSize != null)
                {
                    (adjustWidth, adjustHeight) = ancestorSize.Value;
                }
            }

            if (adjustWidth < 0)
            {
                // Preferred sizes are in millimetres; a side without one keeps the image's own
                // size.
                adjustWidth = preferredWidth.HasValue ? ConvertUtil.MillimeterToPoint(preferredWidth.Value) : imageWidthInPoints;
                adjustHeight = preferredHeight.HasValue ? ConvertUtil.MillimeterToPoint(preferredHeight.Value) : imageHeightInPoints;
            }

            // Each target side is capped at 1584 points before the aspect ratio is applied.
            adjustWidth = Math.Min(1584, adjustWidth);
            adjustHeight = Math.Min(1584, adjustHeight);

            if (keepRatio)
            {
                double resizeScaleWidth = adjustWidth / imageWidthInPoints;
                double resizeScaleHeight = adjustHeight / imageHeightInPoints;
                double resizeScale;

                // Only a height fixes the scale by height, only a width fixes it by width, and
                // otherwise the smaller scale is used so the image fits both. Example: a 400x200
                // pt image in a 100x100 pt cell gives scales 0.25 and 0.5, so 0.25 is used and the
                // result is 100x50 pt.
                if (preferredHeight.HasValue && !preferredWidth.HasValue)
                {
                    resizeScale = resizeScaleHeight;
                }
                else if (!preferredHeight.HasValue && preferredWidth.HasValue)
                {
                    resizeScale = resizeScaleWidth;
                }
                else
                {
                    resizeScale = Math.Min(resizeScaleHeight, resizeScaleWidth);
                }
                adjustWidth = imageWidthInPoints * resizeScale;
                adjustHeight = imageHeightInPoints * resizeScale;
            }

            /*
             * if nothing to do, return image as is
             */
            if ((adjustWidth == imageWidthInPoints && adjustHeight == imageHeightInPoints) ||
                (disableZooming && (adjustWidth >= imageWidthInPoints || adjustHeight >= imageHeightInPoints)))
            {
                // Sizes of -1 tell the caller to use the image's own size. The image comes back as
                // it is when nothing changes, or when zooming is disabled and either target side
                // is at least the image's own side.
                return new ImageMergingData {Image = image, ImageWidth = -1, ImageHeight = -1};
            }

            if (noShrink || (adjustWidth >= imageWidthInPoints && adjustHeight >= imageHeightInPoints))
            {
                // The pixels are left alone, and the target size in points is returned for the
                // caller to apply.
                return new ImageMergingData { Image = image, ImageWidth = adjustWidth, ImageHeight = adjustHeight };
            }

            // Shrinking resamples the image to the target pixel size at its original resolutions;
            // the int casts cut off fractions.
            Size newSize = new Size
            {
                Width = (int)ConvertUtil.PointToPixel(adjustWidth, image.HorizontalResolution),
                Height = (int)ConvertUtil.PointToPixel(adjustHeight, image.VerticalResolution)
            };

            Image newImage = ImageTools.ResizeImage(image, newSize);
            // The resized bitmap already has the right size, so -1 is returned again.
            return new ImageMergingData { Image = newImage, ImageWidth = -1, ImageHeight = -1 };
        }

        /// <summary>
        /// Climbs the ancestors and takes the first table cell or text-box shape. Before returning
        /// its size it zeroes that container's padding or internal margins, and for a cell turns
        /// wrapping off and fit-text on. Without such an ancestor it returns null.
        /// </summary>
        private static (double adjustWidth, double adjustHeight)? GetImageFieldAncestorSizeAndPrepareForInsert(CompositeNode parentNode)
        {
            while (parentNode != null)
            {
                if (parentNode is Cell cell)
                {
                    cell.CellFormat.LeftPadding = 0;
                    cell.CellFormat.RightPadding = 0;
                    cell.CellFormat.TopPadding = 0;
                    cell.CellFormat.BottomPadding = 0;
                    cell.CellFormat.WrapText = false;
                    cell.CellFormat.FitText = true;
                    double cellWidth = cell.CellFormat.Width;
                    // The height is taken from the cell's row format.
                    double cellHeight = cell.ParentRow.RowFormat.Height;

                    return (cellWidth, cellHeight);
                }

                if (parentNode is Shape shape && shape.ShapeType == ShapeType.TextBox)
                {
                    shape.TextBox.InternalMarginTop = 0;
                    shape.TextBox.InternalMarginLeft = 0;
                    shape.TextBox.InternalMarginBottom = 0;
                    shape.TextBox.InternalMarginRight = 0;
                    return (shape.Width, shape.Height);
                }

                parentNode = parentNode.ParentNode;
            }

            return null;
        }
    }
}

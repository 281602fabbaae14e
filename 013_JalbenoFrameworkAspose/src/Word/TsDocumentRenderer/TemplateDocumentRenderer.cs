/*
 * Renders document elements into Aspose.Words nodes. TemplateDocumentRenderer keeps a target
 * document, but its public methods do nothing. Its private RenderSections builds a fresh document
 * from the TsDocument's template and renders every element into it through the factory
 * RendererTools returns. It then replaces the target's sections with that result.
 * TextElementRenderer turns one TextElement into paragraphs or runs. Elements with no parent are
 * appended to the last section's body at once, while nested ones are only collected for GetNodes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aspose.Words;
using Jalbeno.Framework.Document;
using Jalbeno.Framework.Enums;

namespace Jalbeno.Framework.Aspose.Word.TsDocumentRenderer
{
    using Document = global::Aspose.Words.Document;

    public class TemplateDocumentRenderer : IAsposeWordRenderer, IDocumentRenderer
    {
        private readonly Document m_doc;

        public TemplateDocumentRenderer(Document doc)
        {
            m_doc = doc;
        }

        public IList<Node> GetNodes()
        {
            return null;
        }

        public void Render(IElement element)
        {
        }

 
        public void Render()
        {
        }

        private void RenderSections(TsDocument doc)
        {
            Document docFromTemplate = RendererTools.GetNewDocumentFromTemplate(doc, out IRendererFactory renderer);

            // The element renderers create all content of the new document; EnsureMinimum
            // afterwards adds a section, body and paragraph if none were made.
            docFromTemplate.Sections.Clear();

            foreach (IElement element in doc.Elements)
            {
                renderer.GetRenderer(element.Renderer).Render(element);
            }

            docFromTemplate.EnsureMinimum();

            m_doc.Sections.Clear();
            WordTools.AppendDoc(m_doc, docFromTemplate);
        }
    }

    internal class TextElementRenderer : ITextElementRenderer, IAsposeWordRenderer
    {
        private IList<Node> m_nodes;
        private readonly Document m_doc;

        public TextElementRenderer(Document doc)
        {
            m_nodes = new List<Node>();
            m_doc = doc;
        }

        public void Render(IElement element)
        {
            // Reset on every call, so GetNodes returns only the nodes of the most recent element.
            m_nodes = new List<Node>();
            var textElement = element as TextElement;
            if (textElement == null)
            {
                throw new ArgumentException("element ist nicht vom Typ TextElement");
            }

            string[] text;
            if (textElement.Text != null)
            {
                // Turns escapes typed as text into real characters before splitting. Literal
                // backslash-r-backslash-n, literal backslash-n and real CRLF all become a newline,
                // and literal backslash-v and backslash-t become a vertical tab and a tab. The
                // escaped CRLF is replaced first; otherwise its backslash-n half would become a
                // newline and leave a stray backslash-r.
                text = textElement.Text.Replace(@"\r\n", "\n").Replace("\\n", "\n").Replace("\r\n", "\n").Replace(@"\v", "\v").Replace(@"\t", "\t").Split(new[] { "\n" }, StringSplitOptions.None);
            }
            else
            {
                // Null text still yields one empty line, and so one empty paragraph or run.
                text = new[] { string.Empty };
            }

            // Alignment comes from a parent CellElement when that cell sets one other than none;
            // otherwise it comes from the element's own format.
            if (textElement.Doc.OneLinePerTextElement && textElement.IsLine)
            {
                foreach (string txt in text)
                {
                    Paragraph paragraph = new(m_doc)
                    {
                        ParagraphFormat = {
                                Alignment = textElement.ParentElement is CellElement && textElement.ParentElement.Format.HorizontalAlignment != HAlign.none
                                       ? TSFormatAlignToParagraphAlign(textElement.ParentElement.Format.HorizontalAlignment)
                                       : TSFormatAlignToParagraphAlign(element.Format.HorizontalAlignment)}
                    };
                    Run run = new(m_doc, txt);
                    RendererFactory.FontToAsposeWordFont(run.Font, textElement.Format, textElement.Doc);
                    paragraph.Runs.Add(run);

                    // Vorbelegungen
                    paragraph.ParagraphFormat.Shading.BackgroundPatternColor = textElement.Format.BackColor;

                    // Top-level paragraphs go into the body of the last section, so the document
                    // needs at least one section; nested ones stay only in m_nodes.
                    if (textElement.ParentElement == null)
                    {
                        m_doc.Sections[m_doc.Sections.Count - 1].Body.GetChildNodes(NodeType.Any, false).Add(paragraph);
                    }

                    m_nodes.Add(paragraph);
                }
            }
            else
            {
                int cnt = 1;
                foreach (string txt in text)
                {
                    string mytxt = txt;
                    // Every line but the last gets a break, so "a", "b" becomes runs "a"+break and
                    // "b" with no trailing break: a line break in the paragraph made here, a NewLine
                    // where a parent takes the runs and splits them into paragraphs.
                    if (cnt < text.Length)
                    {
                        mytxt = mytxt + (textElement.ParentElement == null ? ControlChar.LineBreak : Environment.NewLine);
                    }

                    Run run = new(m_doc, mytxt);
                    RendererFactory.FontToAsposeWordFont(run.Font, textElement.Format, textElement.Doc);
                    cnt++;
                    m_nodes.Add(run);
                }

                // Without a parent, all of this element's runs are gathered into one new paragraph
                // appended to the last section's body.
                if (textElement.ParentElement == null)
                {
                    Paragraph paragraph = new(m_doc);
                    foreach (Node node in m_nodes)
                    {
                        paragraph.GetChildNodes(NodeType.Any, false).Add(node);
                    }

                    m_doc.Sections[m_doc.Sections.Count - 1].Body.GetChildNodes(NodeType.Any, false).Add(paragraph);
                }
            }
        }

        public IList<Node> GetNodes()
        {
            return m_nodes;
        }

        /// <summary>
        /// Center, left and right map directly, and every other HAlign value, none included, falls
        /// back to Left.
        /// </summary>
        private ParagraphAlignment TSFormatAlignToParagraphAlign(HAlign tsFormatAlign)
        {
            return tsFormatAlign switch
            {
                HAlign.center => ParagraphAlignment.Center,
                HAlign.left => ParagraphAlignment.Left,
                HAlign.right => ParagraphAlignment.Right,
                _ => ParagraphAlignment.Left
            };
        }
    }
}

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace Jalbeno.Framework.Document
{
    /// <summary>
    /// A text. At top level it is a paragraph; in a cell it is part of the cell's paragraph
    /// (IsLine false) or a paragraph of its own. Size and Position (millimetres) place it as a
    /// text box where the target supports that; a zero size means flowing text.
    /// </summary>
    public class TextElement : ElementBase
    {
        private static readonly Regex HtmlTokenRegex = new Regex("<(?<close>/)?(?<tag>[a-zA-Z0-9]+)[^>]*?(?<self>/)?>|(?<text>[^<]+)", RegexOptions.Compiled);

        public TextElement(TsDocument doc) : this(doc, string.Empty)
        {
        }

        public TextElement(TsDocument doc, string text) : base(doc)
        {
            Text = text;
            IsLine = true;
        }

        public bool IsLine { get; set; }

        public Size Size { get; set; }

        public Point Position { get; set; }

        public override Type Renderer => typeof(ITextElementRenderer);

        /// <summary>
        /// Splits simple HTML into text elements, one per run of equal style: b/strong, i/em, u
        /// and s/strike/del switch the font style on; br and the end of p/div/li give a line
        /// break. Other tags are dropped; entities are decoded.
        /// </summary>
        public static IList<TextElement> GetTextElementFromHtlm(TsDocument doc, TsFormat format, string html)
        {
            var result = new List<TextElement>();
            if (string.IsNullOrEmpty(html)) return result;
            int bold = 0, italic = 0, underline = 0, strike = 0;
            var text = new StringBuilder();
            var style = FontStyle.Regular;

            void Flush()
            {
                if (text.Length == 0) return;
                var runFormat = (TsFormat)(format ?? new TsFormat()).Clone();
                if (style != FontStyle.Regular && (runFormat.Font.Style | style) != runFormat.Font.Style)
                    runFormat.Font = new Font(runFormat.Font, runFormat.Font.Style | style);
                result.Add(new TextElement(doc, text.ToString()) { Format = runFormat, IsLine = false });
                text.Clear();
            }

            foreach (Match match in HtmlTokenRegex.Matches(html))
            {
                if (match.Groups["text"].Success)
                {
                    text.Append(WebUtility.HtmlDecode(match.Groups["text"].Value));
                    continue;
                }

                var tag = match.Groups["tag"].Value.ToLowerInvariant();
                var step = match.Groups["close"].Success ? -1 : match.Groups["self"].Success ? 0 : 1;
                switch (tag)
                {
                    case "br":
                        text.Append('\n');
                        continue;
                    case "p":
                    case "div":
                    case "li":
                        if (step < 0) text.Append('\n');
                        continue;
                    case "b":
                    case "strong":
                        bold += step;
                        break;
                    case "i":
                    case "em":
                        italic += step;
                        break;
                    case "u":
                        underline += step;
                        break;
                    case "s":
                    case "strike":
                    case "del":
                        strike += step;
                        break;
                    default:
                        continue;
                }

                var newStyle = (bold > 0 ? FontStyle.Bold : 0) | (italic > 0 ? FontStyle.Italic : 0) | (underline > 0 ? FontStyle.Underline : 0) | (strike > 0 ? FontStyle.Strikeout : 0);
                if (newStyle == style) continue;
                Flush();
                style = newStyle;
            }

            Flush();
            return result;
        }
    }
}

using System;
using System.Net;
using System.Text.RegularExpressions;

namespace Jalbeno.Framework
{
    /// <summary>
    /// Reads formatted (HTML) text fields as plain text: tags are dropped, entities decoded, and line breaks and the ends
    /// of paragraphs, list items, headings and table rows become new lines. Text without tags keeps its lines.
    /// </summary>
    public class ConvertHtml
    {
        private static readonly Regex s_scripts = new(@"<(script|style|head)\b[^>]*>.*?</\1\s*>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private static readonly Regex s_breaks = new(@"<br\s*/?>|</(p|div|li|h\d|tr)\s*>", RegexOptions.IgnoreCase);
        private static readonly Regex s_tags = new(@"<[^>]*>");
        private static readonly Regex s_blankLines = new(@"(\r?\n[ \t]*){3,}");

        public string GetPlainText(string html)
        {
            if (string.IsNullOrEmpty(html))
                return string.Empty;
            if (html.IndexOf('<') < 0)
                return WebUtility.HtmlDecode(html);
            string text = s_scripts.Replace(html, string.Empty);
            text = Regex.Replace(text, @"\r?\n", " ");
            text = s_breaks.Replace(text, "\n");
            text = WebUtility.HtmlDecode(s_tags.Replace(text, string.Empty)).Replace('\u00A0', ' ');
            text = Regex.Replace(text, @"[ \t]*\n[ \t]*", "\n");
            text = s_blankLines.Replace(text, "\n\n").Trim();
            return text.Replace("\n", Environment.NewLine);
        }
    }
}

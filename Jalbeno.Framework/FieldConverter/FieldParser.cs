/*
 * Scans a template for bracketed field tokens, builds a Field from the inside of each and raises
 * OnToken so that a handler can give replacement text. ParseString copies all other text
 * unchanged, while ParseField checks that a whole text is one token. IgnoreBadFormat decides
 * whether a malformed token throws or is kept as text.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace Jalbeno.Framework.FieldConverter
{
    /// <summary>
    /// Finds field tokens in square brackets in a text. Brackets may nest inside a token (a format
    /// holding fields). An unclosed token or an empty name is a bad format: kept as text when
    /// IgnoreBadFormat is set, else a FormatException.
    /// </summary>
    public class FieldParser
    {
        /// <summary>
        /// Each match is one '§key_value' pair: the key runs to the first '_' and the value to the
        /// next '§', so '§lang_de§w_' gives lang=de and an empty w.
        /// </summary>
        private static readonly Regex KeyValueRegex = new Regex("§(?<key>[^§_]+)_(?<value>[^§]*)");

        public bool IgnoreBadFormat { get; set; }

        public event EventHandler<FieldTokenEventArgs> OnToken;

        /// <summary>Replaces every field token for which a handler gives a replacement.</summary>
        public string ParseString(string text)
        {
            if (string.IsNullOrEmpty(text)) return text ?? string.Empty;
            var result = new StringBuilder(text.Length);
            var i = 0;
            while (i < text.Length)
            {
                var c = text[i];
                if (c != '[')
                {
                    result.Append(c);
                    i++;
                    continue;
                }

                // The token runs from this '[' to its matching ']', so nested brackets stay inside
                // the outer token and raise no event of their own.
                var end = FindClosingBracket(text, i);
                var field = end < 0 ? null : CreateField(text.Substring(i + 1, end - i - 1), i, end - i + 1);
                if (field == null)
                {
                    if (!IgnoreBadFormat) throw new FormatException($"Invalid field at position {i} in \"{text}\".");
                    // An unclosed bracket copies the rest of the text as it is; a closed token
                    // with a bad name is copied, and scanning goes on after it.
                    var stop = end < 0 ? text.Length : end + 1;
                    result.Append(text, i, stop - i);
                    i = stop;
                    continue;
                }

                var token = text.Substring(i, end - i + 1);
                var args = new FieldTokenEventArgs(field, token);
                OnToken?.Invoke(this, args);
                result.Append(args.Replacement ?? token);
                i = end + 1;
            }

            return result.ToString();
        }

        /// <summary>Parses a text that is exactly one field token ("[...]"); null if it is none.</summary>
        public Field ParseField(string text)
        {
            if (!string.IsNullOrEmpty(text) && text[0] == '[')
            {
                var end = FindClosingBracket(text, 0);
                // The matching bracket must be the last character, so '[a]x' and '[a][b]' are not
                // single fields.
                if (end == text.Length - 1)
                {
                    var field = CreateField(text.Substring(1, end - 1), 0, text.Length);
                    if (field != null) return field;
                }
            }

            if (IgnoreBadFormat) return null;
            throw new FormatException($"\"{text}\" is not a field.");
        }

        private static int FindClosingBracket(string text, int start)
        {
            // The scan starts on the opening bracket, so depth becomes 1 at once; for '[a:[b]]'
            // the inner '[' raises depth to 2, and the final ']' at index 6 brings it back to 0
            // and is returned.
            var depth = 0;
            for (var i = start; i < text.Length; i++)
            {
                if (text[i] == '[') depth++;
                else if (text[i] == ']' && --depth == 0) return i;
            }

            return -1;
        }

        private static Field CreateField(string content, int start, int length)
        {
            var properties = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            // Properties are split off at the first '§' before the format is looked for, so a
            // format cannot hold '§'. '[Time:HH:mm§lang_de]' gives the name Time, the format HH:mm
            // (only the first ':' splits) and lang=de.
            var paramIndex = content.IndexOf('§');
            var head = paramIndex >= 0 ? content.Substring(0, paramIndex) : content;
            if (paramIndex >= 0)
            {
                foreach (Match match in KeyValueRegex.Matches(content.Substring(paramIndex)))
                    properties[match.Groups["key"].Value] = match.Groups["value"].Value;
            }

            var formatIndex = head.IndexOf(':');
            if (formatIndex >= 0)
            {
                properties["format"] = head.Substring(formatIndex + 1);
                head = head.Substring(0, formatIndex);
            }

            var name = head.Trim();
            // A blank name, or one that still holds brackets from nesting, makes the token bad.
            if (name.Length == 0 || name.IndexOfAny(new[] { '[', ']' }) >= 0) return null;
            return new Field(name, properties, start, length);
        }
    }
}

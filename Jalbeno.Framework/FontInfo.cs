/*
 * FontInfo resolves partly set font settings into concrete ones. CreateInfo overlays the set parts
 * of a more specific FontInfo onto a copy of this one, so chains of overlays go from general to
 * specific. GetSize, GetFontStyle and GetFont then turn the result into a System.Drawing Font,
 * using Arial 10 for unset parts.
 */
using System;
using System.Drawing;
using System.Globalization;
using Jalbeno.Framework.Enums;

namespace Jalbeno.Framework
{
    /// <summary>
    /// A font description of plan settings where every part may be left unset (Default / null), so that a base
    /// font can be overlaid by more specific ones (CreateInfo). Size is in points, absolute ("10") or relative
    /// to the base ("+2", "-1").
    /// </summary>
    [Serializable]
    public class FontInfo
    {
        public const string DefaultFontFamily = "Arial";
        public const float DefaultSize = 10f;

        public string FontFamily { get; set; }
        public string Size { get; set; }
        public DefaultBoolean Bold { get; set; }
        public DefaultBoolean Italic { get; set; }
        public DefaultBoolean Underline { get; set; }
        public DefaultBoolean Strikeout { get; set; }
        public DefaultBoolean Capitalized { get; set; }

        /// <summary>This font overlaid by the set parts of <paramref name="info"/> (a relative size adds to this size).</summary>
        public FontInfo CreateInfo(FontInfo info)
        {
            // The copy leaves this instance unchanged; every field is a string or an enum, so the
            // copy shares nothing changeable with it.
            var result = (FontInfo)MemberwiseClone();
            if (info == null)
                return result;
            if (!string.IsNullOrEmpty(info.FontFamily))
                result.FontFamily = info.FontFamily;
            if (!string.IsNullOrEmpty(info.Size))
                result.Size = IsRelative(info.Size) ? (GetSize() + ParseSize(info.Size)).ToString(CultureInfo.InvariantCulture) : info.Size;
            result.Bold = Pick(info.Bold, Bold);
            result.Italic = Pick(info.Italic, Italic);
            result.Underline = Pick(info.Underline, Underline);
            result.Strikeout = Pick(info.Strikeout, Strikeout);
            result.Capitalized = Pick(info.Capitalized, Capitalized);
            return result;
        }

        /// <summary>A copy with the given styles switched on.</summary>
        public FontInfo AddStyle(FontStyle style)
        {
            var result = (FontInfo)MemberwiseClone();
            if (style.HasFlag(FontStyle.Bold)) result.Bold = DefaultBoolean.True;
            if (style.HasFlag(FontStyle.Italic)) result.Italic = DefaultBoolean.True;
            if (style.HasFlag(FontStyle.Underline)) result.Underline = DefaultBoolean.True;
            if (style.HasFlag(FontStyle.Strikeout)) result.Strikeout = DefaultBoolean.True;
            return result;
        }

        public float GetSize()
        {
            if (string.IsNullOrEmpty(Size))
                return DefaultSize;
            float size = ParseSize(Size);
            // A relative size with no base adds to DefaultSize ("-1" gives 9); an absolute size of
            // zero or unparsable text gives 10.
            return IsRelative(Size) ? DefaultSize + size : size > 0 ? size : DefaultSize;
        }

        /// <summary>
        /// Default and False both leave a style off; Capitalized is no FontStyle and is read
        /// through GetCapitalized.
        /// </summary>
        public FontStyle GetFontStyle() =>
            (Bold == DefaultBoolean.True ? FontStyle.Bold : 0) | (Italic == DefaultBoolean.True ? FontStyle.Italic : 0)
            | (Underline == DefaultBoolean.True ? FontStyle.Underline : 0) | (Strikeout == DefaultBoolean.True ? FontStyle.Strikeout : 0);

        public Font GetFont() => new Font(string.IsNullOrEmpty(FontFamily) ? DefaultFontFamily : FontFamily, GetSize(), GetFontStyle());

        public bool GetCapitalized() => Capitalized == DefaultBoolean.True;

        /// <summary>
        /// Only Default falls back to the base, so a True or a False in the overlay replaces it.
        /// </summary>
        private static DefaultBoolean Pick(DefaultBoolean value, DefaultBoolean fallback) => value == DefaultBoolean.Default ? fallback : value;
        private static bool IsRelative(string size) => size.StartsWith("+") || size.StartsWith("-");
        /// <summary>
        /// The comma is replaced so that "10,5" reads as 10.5; unparsable text gives 0.
        /// </summary>
        private static float ParseSize(string size) =>
            float.TryParse(size.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out var value) ? value : 0f;
    }
}

// Stand-in for Aspose.Words.Font (paid library, not served): the character formatting a run carries.
using System.Drawing;

namespace Aspose.Words
{
    /// <summary>
    /// Every value here is a plain stored property with a fixed starting value, unlike
    /// Aspose.Words, where an attribute a run does not set is read through its style and the
    /// document defaults.
    /// </summary>
    public class Font
    {
        public string Name { get; set; } = "Times New Roman";
        public string NameAscii { get; set; }
        public string NameBi { get; set; }
        public string NameFarEast { get; set; }
        public string NameOther { get; set; }
        public double Size { get; set; } = 12;
        public double SizeBi { get; set; } = 12;
        public bool Bold { get; set; }
        public bool BoldBi { get; set; }
        public bool Italic { get; set; }
        public bool ItalicBi { get; set; }
        public bool AllCaps { get; set; }
        public bool SmallCaps { get; set; }
        public bool Bidi { get; set; }
        public bool ComplexScript { get; set; }
        public bool StrikeThrough { get; set; }
        public bool DoubleStrikeThrough { get; set; }
        public bool Emboss { get; set; }
        public bool Engrave { get; set; }
        public bool Hidden { get; set; }
        public bool NoProofing { get; set; }
        public bool Outline { get; set; }
        public bool Shadow { get; set; }
        public bool Subscript { get; set; }
        public bool Superscript { get; set; }
        public Color Color { get; set; } = Color.Empty;
        public Color HighlightColor { get; set; } = Color.Empty;
        public Color UnderlineColor { get; set; } = Color.Empty;
        public double Kerning { get; set; }
        public int LocaleId { get; set; } = 1031;
        public int LocaleIdBi { get; set; } = 1031;
        public int LocaleIdFarEast { get; set; } = 1031;
        public double Position { get; set; }
        public int Scaling { get; set; } = 100;
        public double Spacing { get; set; }
        public Style Style { get; set; }
        public StyleIdentifier StyleIdentifier { get; set; }
        public string StyleName { get; set; }
        public TextEffect TextEffect { get; set; }
        public Underline Underline { get; set; }
        public Shading Shading { get; private set; } = new Shading();
        public Border Border { get; private set; } = new Border();


        internal Font Copy()
        {
            var copy = (Font)MemberwiseClone();
            copy.Shading = Shading.Copy();
            copy.Border = Border.Copy();
            return copy;
        }

        internal void CopyTo(Font target)
        {
            foreach (var p in typeof(Font).GetProperties())
                if (p.CanWrite && p.SetMethod.IsPublic) p.SetValue(target, p.GetValue(this));
            target.Shading = Shading.Copy();
            target.Border = Border.Copy();
        }
    }
}

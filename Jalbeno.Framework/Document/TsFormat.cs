using System;
using System.Drawing;
using Jalbeno.Framework.Enums;

namespace Jalbeno.Framework.Document
{
    /// <summary>
    /// The look of an element: font, colours, alignment, border. The default font (Arial 10 pt)
    /// is made when first read.
    /// </summary>
    public class TsFormat : ICloneable
    {
        private Font m_font;

        public TsFormat()
        {
            BackColor = Color.Empty;
            ForeColor = Color.Black;
            Border = new TsBorder();
            WordWrap = true;
        }

        public Font Font
        {
            get => m_font ??= new Font("Arial", 10f);
            set => m_font = value;
        }

        public Color BackColor { get; set; }

        public Color ForeColor { get; set; }

        public HAlign HorizontalAlignment { get; set; }

        public VAlign VerticalAlignment { get; set; }

        public TsBorder Border { get; set; }

        /// <summary>Text is written in capitals.</summary>
        public bool Capitalized { get; set; }

        /// <summary>Left indent of the text in millimetres.</summary>
        public double Indention { get; set; }

        public bool WordWrap { get; set; }

        /// <summary>Text is shrunk to fit its cell.</summary>
        public bool FitText { get; set; }

        /// <summary>Takes both colours; empty colours leave the current ones.</summary>
        public void SetColors(BackAndForeColor colors)
        {
            if (colors == null) return;
            if (!colors.BackColor.IsEmpty) BackColor = colors.BackColor;
            if (!colors.ForeColor.IsEmpty) ForeColor = colors.ForeColor;
        }

        public object Clone()
        {
            var clone = (TsFormat)MemberwiseClone();
            clone.Border = (TsBorder)Border?.Clone();
            return clone;
        }

        /// <summary>A copy with another background colour.</summary>
        public TsFormat Clone(Color backColor)
        {
            var clone = (TsFormat)Clone();
            clone.BackColor = backColor;
            return clone;
        }

        /// <summary>A copy whose borders all have another style.</summary>
        public TsFormat Clone(TsBorder.TsBorderStyle borderStyle)
        {
            var clone = (TsFormat)Clone();
            (clone.Border ??= new TsBorder()).SetStyleForAll(borderStyle);
            return clone;
        }

        /// <summary>A copy whose font has another style (bold, italic, ...).</summary>
        public TsFormat Clone(FontStyle fontStyle)
        {
            var clone = (TsFormat)Clone();
            if (Font != null) clone.Font = new Font(Font, fontStyle);
            return clone;
        }

        /// <summary>Bold text without border, for headings.</summary>
        public static TsFormat DefaultHeaderFormat()
        {
            var format = new TsFormat();
            format.Font = new Font("Arial", 12f, FontStyle.Bold);
            return format;
        }

        /// <summary>Table text with a thin border on every side.</summary>
        public static TsFormat DefaultTableFormat()
        {
            var format = new TsFormat();
            format.Font = new Font("Arial", 9f);
            format.Border.SetForAllDefault();
            return format;
        }
    }
}

/*
 * Describes how a table cell looks and what it holds: TsCellStyle keeps colors, font, font style,
 * border and a name, and builds a text key from them on demand, while TsCellSettings pairs such a
 * style with formatted text and two flags for absence info and a missing contract. Every style
 * setter clears the cached key, so the next ToString rebuilds it.
 */
namespace Jalbeno.Core
{
    using System;
    using System.Drawing;
    using System.Collections.Generic;
    using DataClasses;
    using DataClasses.Personal;
    using Extensions;
    using Aspose.Words;
    using Framework.Extensions;
    using Jalbeno.Core.Forms.Plan;
    using Jalbeno.DataClasses.Dispo;
    using Jalbeno.DataClasses.Perso;
    using Jalbeno.Framework;
    using Font = System.Drawing.Font;

    public struct TsCellStyle
    {
        private Color m_backColor;
        private Font m_font;
        private Color m_foreColor;
        private BorderType m_borderType;
        private FontStyle m_fontStyle;

        private string m_name;
        private string? m_internalName;

        public Color BackColor { get => m_backColor; set { m_backColor = value; m_internalName = null; } }

        /// <summary>
        /// Font and FontStyle exclude each other: setting Font resets the style to 0 (Regular), and
        /// setting FontStyle clears the font, so only the one set last is kept.
        /// </summary>
        public Font Font { get => m_font; set { m_font = value; m_internalName = null; m_fontStyle = 0; } }

        public FontStyle FontStyle { get => m_fontStyle; set { m_fontStyle = value; m_internalName = null; m_font = null; } }

        public BorderType BorderType { get => m_borderType; set { m_borderType = value; m_internalName = null; } }

        public Color ForeColor { get => m_foreColor; set { m_foreColor = value; m_internalName = null; } }

        public string Name { get => m_name; set { m_name = value; m_internalName = null; } }

        public override string ToString()
        {
            // The key is built once and cached until a setter clears it; a null name starts it as
            // empty text, then each non-default part is appended, e.g. name "A" with back color
            // red gives "A BC:-65536".
            if (m_internalName == null)
            {
                m_internalName = Name ?? string.Empty;
                if (!BackColor.Equals(Color.Empty))
                {
                    m_internalName += " BC:" + BackColor.ToArgb();
                }

                if (!ForeColor.Equals(Color.Empty))
                {
                    m_internalName += " FC:" + ForeColor.ToArgb();
                }

                if (Font is not null)
                {
                    m_internalName += " Font:" + Font!.Name + " " + Font.Size + Font.Unit + " " + Font.Style;
                }

                if (FontStyle != FontStyle.Regular)
                {
                    m_internalName += " FontStyle:" + FontStyle.ToString();
                }

                if (BorderType != BorderType.None)
                {
                    m_internalName += " BorderType:" + BorderType.ToString();
                }
            }

            return m_internalName;
        }
    }

    public struct TsCellSettings
    {
        public IList<FormattedText> Text { get; set; }

        public TsCellStyle CellStyle { get; set; }

        public bool HasAbsenceInfo { get; set; }

        public bool HasNoContract { get; set; }
    }
}

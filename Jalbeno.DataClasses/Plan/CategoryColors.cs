/*
 * Pairs a category with three colours. XML serialization skips the Color properties and instead
 * writes each colour as an integer ARGB property under the colour's name.
 */
using System.Drawing;
using System.Xml.Serialization;
using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.DataClasses.Plan
{
    /// <summary>The colours of one program area; stored as a setting (the colours as ARGB numbers).</summary>
    public class CategoryColors
    {
        public ts_Category Category { get; set; }

        [XmlIgnore] public Color BackColor { get; set; }
        [XmlIgnore] public Color BorderColor { get; set; }
        [XmlIgnore] public Color ForeColor { get; set; }

        /// <summary>
        /// ToArgb and FromArgb keep alpha, red, green and blue, but a named colour comes back as an
        /// unnamed one with the same value.
        /// </summary>
        [XmlElement("BackColor")] public int BackColorArgb { get => BackColor.ToArgb(); set => BackColor = Color.FromArgb(value); }
        [XmlElement("BorderColor")] public int BorderColorArgb { get => BorderColor.ToArgb(); set => BorderColor = Color.FromArgb(value); }
        [XmlElement("ForeColor")] public int ForeColorArgb { get => ForeColor.ToArgb(); set => ForeColor = Color.FromArgb(value); }
    }
}

using System.Drawing;
using System.Xml.Serialization;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>The colours of a printed roster cell whose working time reaches FromMinutes (the last rule reached counts).</summary>
    public class TimeRangeColorRule
    {
        public int FromMinutes { get; set; }
        public int BackColorArgb { get; set; }
        public int ForeColorArgb { get; set; }

        [XmlIgnore]
        public Color BackColor => BackColorArgb == 0 ? Color.Empty : Color.FromArgb(BackColorArgb);
        [XmlIgnore]
        public Color ForeColor => ForeColorArgb == 0 ? Color.Empty : Color.FromArgb(ForeColorArgb);
    }
}

using System;
using System.Drawing.Printing;
using System.Xml.Serialization;

namespace Jalbeno.Framework
{
    /// <summary>
    /// Paper, orientation and margins (millimetres) of a printout. Top, Bottom, Left and Right are the margins.
    /// </summary>
    [Serializable]
    public class PageSettings
    {
        public PaperKind PaperKind { get; set; } = PaperKind.A4;
        public bool LandScape { get; set; }

        [XmlIgnore]
        public Margins Margins { get; set; } = new Margins(10, 10, 10, 10);

        public int Top { get => Margins.Top; set => Margins.Top = value; }
        public int Bottom { get => Margins.Bottom; set => Margins.Bottom = value; }
        public int Left { get => Margins.Left; set => Margins.Left = value; }
        public int Right { get => Margins.Right; set => Margins.Right = value; }
    }
}

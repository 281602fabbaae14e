using System;
using System.Drawing;

namespace Jalbeno.Framework.Document
{
    /// <summary>One side of a border: style, colour and width in millimetres.</summary>
    public class TsBorderLine : ICloneable
    {
        public TsBorderLine()
        {
            BorderStyle = TsBorder.TsBorderStyle.None;
            Color = Color.Black;
        }

        public TsBorder.TsBorderStyle BorderStyle { get; set; }

        public Color Color { get; set; }

        public double Width { get; set; }

        /// <summary>A thin single black line.</summary>
        public static TsBorderLine GetDefaultBorder()
        {
            return new TsBorderLine { BorderStyle = TsBorder.TsBorderStyle.Single, Color = Color.Black, Width = TsBorder.DefaultWidth };
        }

        public object Clone() => MemberwiseClone();
    }
}

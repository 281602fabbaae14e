/*
 * Groups four independent border lines and sets style, colour or width on all of them at once,
 * with shortcuts for thin and bold black single lines. Clone copies each line, so a copied border
 * changes without touching its source.
 */
using System;
using System.Drawing;

namespace Jalbeno.Framework.Document
{
    /// <summary>The four border lines of an element; none drawn by default.</summary>
    public class TsBorder : ICloneable
    {
        /// <summary>Width in millimetres of a default line.</summary>
        public const double DefaultWidth = 0.1;

        /// <summary>Width in millimetres of a bold line.</summary>
        public const double BoldWidth = 0.5;

        /// <summary>Line styles; the other names are aliases of older settings.</summary>
        public enum TsBorderStyle
        {
            /// <summary>
            /// Aliases share numeric values, so only five distinct values exist: None, Single,
            /// Double, Dashed and DottedLine.
            /// </summary>
            None = 0,
            Nothing = None,
            Single = 1,
            BsSingle = Single,
            SingleLine = Single,
            Line = Single,
            Solid = Single,
            All = Single,
            Double = 2,
            BsDouble = Double,
            Dashed = 3,
            DottedLine = 4,
            BsTriple = DottedLine
        }

        /// <summary>
        /// Each side gets its own line object with style None, so changing one side never changes
        /// another.
        /// </summary>
        public TsBorder()
        {
            Left = new TsBorderLine();
            Right = new TsBorderLine();
            Top = new TsBorderLine();
            Bottom = new TsBorderLine();
        }

        public TsBorderLine Left { get; set; }

        public TsBorderLine Right { get; set; }

        public TsBorderLine Top { get; set; }

        public TsBorderLine Bottom { get; set; }

        /// <summary>
        /// Style, colour and width are set in turn on all four sides; a null side throws.
        /// </summary>
        public void SetForAll(TsBorderStyle style, Color color, double width)
        {
            SetStyleForAll(style);
            SetColorForAll(color);
            SetWidthForAll(width);
        }

        /// <summary>
        /// Example: this gives 0.1 mm single black lines, SetForAllBold gives 0.5 mm lines.
        /// </summary>
        public void SetForAllDefault() => SetForAll(TsBorderStyle.Single, Color.Black, DefaultWidth);

        public void SetForAllBold() => SetForAll(TsBorderStyle.Single, Color.Black, BoldWidth);

        public void SetStyleForAll(TsBorderStyle style)
        {
            Left.BorderStyle = Right.BorderStyle = Top.BorderStyle = Bottom.BorderStyle = style;
        }

        public void SetColorForAll(Color color)
        {
            Left.Color = Right.Color = Top.Color = Bottom.Color = color;
        }

        public void SetWidthForAll(double width)
        {
            Left.Width = Right.Width = Top.Width = Bottom.Width = width;
        }

        /// <summary>
        /// Each side is copied by its own memberwise Clone, so the copy shares no line object with
        /// this border.
        /// </summary>
        public object Clone()
        {
            return new TsBorder
            {
                Left = (TsBorderLine)Left.Clone(),
                Right = (TsBorderLine)Right.Clone(),
                Top = (TsBorderLine)Top.Clone(),
                Bottom = (TsBorderLine)Bottom.Clone()
            };
        }
    }
}

using System.Drawing;
using Jalbeno.Framework;
using Jalbeno.Framework.Enums;

namespace Jalbeno.DataClasses.Formulas.Interfaces
{
    /// <summary>The look of a roster cell: colours, alignment, font style.</summary>
    public class CellFormat
    {
        public BackAndForeColor Colors { get; set; } = new BackAndForeColor();
        public HAlign HorizontalAlign { get; set; } = HAlign.Center;
        public FontStyle FontStyle { get; set; } = FontStyle.Regular;

        /// <summary>A name equal for equal formats, to cache one document format per look.</summary>
        public string GetName() => $"{Colors?.BackColor.ToArgb()}|{Colors?.ForeColor.ToArgb()}|{HorizontalAlign}|{FontStyle}";
    }
}

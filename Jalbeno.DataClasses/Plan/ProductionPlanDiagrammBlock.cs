using System.Collections.Generic;
using System.Drawing;
using Jalbeno.Framework;
using Jalbeno.Framework.Enums;

namespace Jalbeno.DataClasses.Plan
{
    /// <summary>
    /// A block of a schedule diagram: the activities of the start activity types (by tree node name), or with
    /// IsSpan a bar from the first or last activity of the start types to one of the end types.
    /// </summary>
    public class ProductionPlanDiagrammBlock
    {
        public string Name { get; set; }
        public List<string> StartActivityTypes { get; set; } = new List<string>();
        public List<string> EndActivityTypes { get; set; } = new List<string>();
        public bool IsSpan { get; set; }
        public StartEndCondition StartCondition { get; set; }
        public StartEndCondition EndCondition { get; set; }
        public string Text { get; set; }
        public FontInfo TextFontInfo { get; set; }
        public HAlign TextHAlign { get; set; }
        public VAlign TextVAlign { get; set; }
        public Color BackColor { get; set; }
        /// <summary>Whether BackColor replaces the activities' own colors.</summary>
        public bool OverrideColor { get; set; }
    }
}

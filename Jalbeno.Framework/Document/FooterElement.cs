using System;
using System.Collections.Generic;

namespace Jalbeno.Framework.Document
{
    /// <summary>
    /// The page footer: lines of text on the left, in the middle and on the right, all in the
    /// footer's format; "[Date]", "[Page]" and "[Pages]" become fields.
    /// </summary>
    public class FooterElement : ElementBase
    {
        public FooterElement(TsDocument doc) : base(doc)
        {
        }

        public List<TextElement> Left { get; } = new List<TextElement>();

        public List<TextElement> Middle { get; } = new List<TextElement>();

        public List<TextElement> Right { get; } = new List<TextElement>();

        /// <summary>A line is drawn above the footer.</summary>
        public bool Seperator { get; set; }

        public override Type Renderer => typeof(IFooterElementRenderer);
    }
}

using System;
using System.Collections.Generic;

namespace Jalbeno.Framework.Document
{
    /// <summary>The page header: lines of text on the left, in the middle and on the right.</summary>
    public class HeaderElement : ElementBase
    {
        public HeaderElement(TsDocument doc) : base(doc)
        {
        }

        public List<TextElement> Left { get; } = new List<TextElement>();

        public List<TextElement> Middle { get; } = new List<TextElement>();

        public List<TextElement> Right { get; } = new List<TextElement>();

        public override Type Renderer => typeof(IHeaderElementRenderer);
    }
}

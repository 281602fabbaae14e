using System;

namespace Jalbeno.Framework.Document
{
    /// <summary>A part of a <see cref="TsDocument"/>.</summary>
    public interface IElement
    {
        TsDocument Doc { get; }

        /// <summary>The element holding this one (a cell for its contents), or null at top level.</summary>
        IElement ParentElement { get; set; }

        TsFormat Format { get; set; }

        ElementCollection ChildElements { get; }

        string Text { get; }

        /// <summary>The renderer interface type that renders this element.</summary>
        Type Renderer { get; }

        /// <summary>Takes the element out of the collection holding it.</summary>
        void Remove();
    }
}

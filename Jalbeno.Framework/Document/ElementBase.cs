using System;

namespace Jalbeno.Framework.Document
{
    /// <summary>
    /// Common part of the elements. An element without its own format takes a copy of its
    /// parent's (or the table's) format the first time the format is read.
    /// </summary>
    public abstract class ElementBase : IElement
    {
        private TsFormat m_format;
        private ElementCollection m_childElements;

        protected ElementBase(TsDocument doc)
        {
            Doc = doc;
        }

        public TsDocument Doc { get; protected set; }

        public virtual IElement ParentElement { get; set; }

        public virtual TsFormat Format
        {
            get => m_format ??= (TsFormat)(GetFormatSource()?.Clone() ?? new TsFormat());
            set => m_format = value;
        }

        /// <summary>The format a new own format is copied from.</summary>
        protected virtual TsFormat GetFormatSource() => null;

        public ElementCollection ChildElements => m_childElements ??= CreateChildElements();

        /// <summary>Children get this element as ParentElement unless an override says otherwise.</summary>
        protected virtual ElementCollection CreateChildElements() => new ElementCollection(this);

        public virtual string Text { get; set; }

        public abstract Type Renderer { get; }

        internal ElementCollection OwnerCollection { get; set; }

        public virtual void Remove()
        {
            OwnerCollection?.Remove(this);
            OwnerCollection = null;
        }
    }
}

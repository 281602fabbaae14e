using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Jalbeno.Framework.Document
{
    /// <summary>
    /// The elements of a document or element, in order. Elements added to an owner's collection
    /// get the owner as ParentElement; collections without owner (document, section) leave it.
    /// </summary>
    public class ElementCollection : Collection<IElement>
    {
        private readonly IElement m_owner;

        public ElementCollection() : this(null)
        {
        }

        public ElementCollection(IElement owner)
        {
            m_owner = owner;
        }

        public void AddRange(IEnumerable<IElement> elements)
        {
            foreach (var element in elements) Add(element);
        }

        protected override void InsertItem(int index, IElement item)
        {
            base.InsertItem(index, item);
            Attach(item);
        }

        protected override void SetItem(int index, IElement item)
        {
            base.SetItem(index, item);
            Attach(item);
        }

        protected override void RemoveItem(int index)
        {
            var item = this[index];
            base.RemoveItem(index);
            if (item is ElementBase element && element.OwnerCollection == this && !Contains(item)) element.OwnerCollection = null;
        }

        private void Attach(IElement item)
        {
            if (item == null) return;
            if (m_owner != null) item.ParentElement = m_owner;
            if (item is ElementBase element) element.OwnerCollection = this;
        }
    }
}

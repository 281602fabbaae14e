using System.Collections.Generic;

namespace Jalbeno.Framework.Document
{
    /// <summary>An element collection whose items are all of one type, typed on indexing and foreach.</summary>
    public class ElementCollection<T> : ElementCollection where T : IElement
    {
        public ElementCollection(IElement owner) : base(owner)
        {
        }

        public new T this[int index]
        {
            get => (T)base[index];
            set => base[index] = value;
        }

        public new IEnumerator<T> GetEnumerator()
        {
            foreach (var item in Items) yield return (T)item;
        }
    }
}

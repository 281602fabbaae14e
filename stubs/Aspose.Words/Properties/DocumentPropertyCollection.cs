// Stand-in for Aspose.Words.Properties.DocumentPropertyCollection (paid library, not served): named values kept with
// a document.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Aspose.Words.Properties
{
    public abstract class DocumentPropertyCollection : IEnumerable<DocumentProperty>
    {
        private List<DocumentProperty> m_properties = new List<DocumentProperty>();

        public int Count => m_properties.Count;
        public DocumentProperty this[int index] => m_properties[index];
        public DocumentProperty this[string name] => m_properties.FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase));

        public bool Contains(string name) => this[name] != null;
        public int IndexOf(string name) => m_properties.FindIndex(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase));
        public void Remove(string name) => m_properties.RemoveAll(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase));
        public void RemoveAt(int index) => m_properties.RemoveAt(index);
        public void Clear() => m_properties.Clear();

        internal DocumentProperty Set(string name, object value)
        {
            var property = this[name];
            if (property == null) m_properties.Add(property = new DocumentProperty(name, value));
            else property.Value = value;
            return property;
        }

        internal object Get(string name) => this[name]?.Value;

        internal T Copy<T>() where T : DocumentPropertyCollection
        {
            var copy = (T)MemberwiseClone();
            copy.m_properties = m_properties.Select(p => new DocumentProperty(p.Name, p.Value)).ToList();
            return copy;
        }

        public IEnumerator<DocumentProperty> GetEnumerator() => m_properties.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}

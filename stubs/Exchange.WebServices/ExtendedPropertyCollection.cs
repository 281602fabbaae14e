// Stand-in for Microsoft.Exchange.WebServices.Data.ExtendedPropertyCollection (EWS Managed API, not served).
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Exchange.WebServices.Data
{
    public sealed class ExtendedPropertyCollection : IEnumerable<ExtendedProperty>
    {
        private readonly List<ExtendedProperty> m_properties = new List<ExtendedProperty>();

        public int Count => m_properties.Count;

        internal void Set(ExtendedPropertyDefinition definition, object value)
        {
            var existing = m_properties.Find(p => p.PropertyDefinition.Id == definition.Id);
            if (existing != null) existing.Value = value;
            else m_properties.Add(new ExtendedProperty(definition, value));
        }

        public IEnumerator<ExtendedProperty> GetEnumerator() => m_properties.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}

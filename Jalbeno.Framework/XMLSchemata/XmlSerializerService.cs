using System;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Framework.XMLSchemata
{
    /// <summary>
    /// Writes objects as XML text and reads them back (XmlSerializer, UTF-8), for the services that store settings
    /// objects as text.
    /// </summary>
    public class XmlSerializerService
    {
        public string Serialize(object value, Type type) => ts_Serialization.SerializeToXmlString(type ?? value?.GetType() ?? typeof(object), value);

        /// <summary>The object of <paramref name="type"/> read from the text; null for an empty text.</summary>
        public object Deserialize(string xml, Type type) =>
            string.IsNullOrWhiteSpace(xml) ? null : ts_Serialization.DeserializeFromXmlString(type, xml);
    }
}

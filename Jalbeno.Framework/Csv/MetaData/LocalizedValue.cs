using System.Xml.Serialization;

namespace Jalbeno.Framework.Csv.MetaData
{
    /// <summary>A text in one language, named by its two-letter ISO code.</summary>
    public class LocalizedValue
    {
        [XmlAttribute]
        public string Culture { get; set; }

        [XmlText]
        public string Value { get; set; }
    }
}

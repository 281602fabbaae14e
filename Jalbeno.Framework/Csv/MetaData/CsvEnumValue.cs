using System.Xml.Serialization;

namespace Jalbeno.Framework.Csv.MetaData
{
    /// <summary>One value of an enumeration column: the number written and its names.</summary>
    public class CsvEnumValue
    {
        [XmlAttribute]
        public int Value { get; set; }

        [XmlAttribute]
        public string Name { get; set; }

        [XmlArrayItem("LocalizedName")]
        public LocalizedValue[] LocalizedNames { get; set; }
    }
}

using System.Xml.Serialization;

namespace Jalbeno.Framework.Csv.MetaData
{
    /// <summary>Describes one column of a CSV file for its receivers.</summary>
    public class CsvColumn
    {
        [XmlAttribute]
        public string Name { get; set; }

        public CsvDataType DataType { get; set; }

        /// <summary>The format of the values, e.g. a date pattern.</summary>
        [XmlAttribute]
        public string Format { get; set; }

        [XmlArrayItem("LocalizedName")]
        public LocalizedValue[] LocalizedNames { get; set; }

        [XmlArrayItem("Relation")]
        public CsvRelation[] Relations { get; set; }
    }
}

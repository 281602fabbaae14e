using System.Xml.Serialization;

namespace Jalbeno.Framework.Csv.MetaData
{
    /// <summary>Describes one CSV file of an export: its name, captions and columns.</summary>
    public class CsvFile
    {
        [XmlAttribute]
        public string Name { get; set; }

        /// <summary>The column(s) a receiver shows for a record of this file.</summary>
        [XmlAttribute]
        public string DisplayFormat { get; set; }

        [XmlArrayItem("LocalizedName")]
        public LocalizedValue[] LocalizedNames { get; set; }

        [XmlArrayItem("Column")]
        public CsvColumn[] Columns { get; set; }
    }
}

using System.Xml.Serialization;

namespace Jalbeno.Framework.Csv.MetaData
{
    /// <summary>Root of the metaData.xml written beside the CSV files of an export.</summary>
    [XmlRoot("MetaData")]
    public class CsvMetaData
    {
        [XmlArrayItem("CsvFile")]
        public CsvFile[] CsvFiles { get; set; }
    }
}

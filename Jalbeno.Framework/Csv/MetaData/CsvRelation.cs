using System.Xml.Serialization;

namespace Jalbeno.Framework.Csv.MetaData
{
    /// <summary>Links a column to the column of another CSV file it refers to.</summary>
    public class CsvRelation
    {
        [XmlAttribute]
        public string CsvFile { get; set; }

        [XmlAttribute]
        public string Column { get; set; }

        /// <summary>The columns of the referred file a receiver shows for the reference.</summary>
        [XmlAttribute]
        public string DisplayFormat { get; set; }
    }
}

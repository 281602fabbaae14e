/*
 * XML-serialized settings for the absence export: the selected time-account ids and a flag that is
 * passed to the report query, which the constructor sets to true.
 */
using System.Xml.Serialization;

namespace Jalbeno.Perso.Export.Provider.AbsentData.v_1_1
{
    [XmlRoot("AbsentDataExportSettings")]
    public class AbsentDataExportSettings
    {
        public AbsentDataExportSettings()
        {
            UseBrokenCountAlgorithm = true;
        }

        [XmlArray("AccountIds"), XmlArrayItem("AccountId")]
        public int[] AccountIds { get; set; }
        public bool UseBrokenCountAlgorithm { get; set; }
    }
}

/*
 * Export settings that are serialized to XML under the root element name LogaExportSettings.
 */
using System.Xml.Serialization;
using Jalbeno.DataClasses.CashCommand;

namespace Jalbeno.Dispo.Payment.Export
{
	[XmlRoot("LogaExportSettings")]
    public class CashCommandLogaExportSettings
    {
        public CashCommandLogaExportSettings()
        {
            // XmlSerializer runs this constructor, so a missing element leaves the transformation
            // enabled.
            EnableCostUnitNumberTransformation = true;
        }

        [XmlElement]
        public bool EnableCostUnitNumberTransformation { get; set; }

        [XmlElement]
        public string ClientIdentifier { get; set; }
    }
}

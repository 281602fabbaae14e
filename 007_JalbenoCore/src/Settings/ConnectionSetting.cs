/*
 * Stores a connection profile name, an SQL user name and an integrated-security flag, and maps
 * them to XML by hand. WriteXml writes all three as attributes of the element. ReadXml reads the
 * same attributes and also accepts Profile and Username child elements, whose values replace the
 * attribute values.
 */
namespace Jalbeno.Core.Settings;

#region

using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

#endregion

[XmlRoot(nameof(ConnectionSetting))]
public class ConnectionSetting : IXmlSerializable
{
    public ConnectionSetting()
    {
        Profile = string.Empty;
        SqlUsername = string.Empty;
        UseIntegratedSecurity = false;
    }

    public string Profile { get; set; }

    public string SqlUsername { get; set; }

    public bool UseIntegratedSecurity { get; set; }

    #region IXmlSerializable Members

    public XmlSchema? GetSchema()
    {
        return null;
    }

    public void ReadXml(XmlReader reader)
    {
        reader.MoveToContent();
        Profile = reader.GetAttribute(nameof(Profile)) ?? string.Empty;
        SqlUsername = reader.GetAttribute(nameof(SqlUsername)) ?? string.Empty;
        var useIntegratedSecurityString = reader.GetAttribute(nameof(UseIntegratedSecurity));
        // A missing or unparsable value leaves the flag unchanged. bool.TryParse ignores case, so
        // the "True"/"False" text written by WriteXml round-trips.
        if (!string.IsNullOrEmpty(useIntegratedSecurityString) &&
            bool.TryParse(useIntegratedSecurityString, out var useIntegratedSecurity))
        {
            UseIntegratedSecurity = useIntegratedSecurity;
        }

        // Captured before ReadStartElement moves past the tag; an empty element has no end tag to
        // consume.
        var empty = reader.IsEmptyElement;
        reader.ReadStartElement();
        if (!empty)
        {
            // Child elements are recognised only in the order Profile then Username, and any other
            // element left before the end tag makes ReadEndElement throw.
            if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == nameof(Profile))
            {
                Profile = reader.ReadElementString(nameof(Profile));
            }

            if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "Username")
            {
                SqlUsername = reader.ReadElementString("Username");
            }

            reader.ReadEndElement();
        }
    }

    /// <summary>
    /// Writes attributes only; the enclosing element is written by the serializer.
    /// </summary>
    public void WriteXml(XmlWriter writer)
    {
        writer.WriteAttributeString(nameof(Profile), Profile);
        writer.WriteAttributeString(nameof(SqlUsername), SqlUsername);
        writer.WriteAttributeString(nameof(UseIntegratedSecurity), UseIntegratedSecurity.ToString());
    }

    #endregion
}

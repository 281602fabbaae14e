/*
 * Adds an optional XPath selecting the data elements to the common file import settings.
 */
using System.Xml.Serialization;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core.Import;

[XmlRoot]
public class XmlDataImportFileFormatSettings : DataImportFileFormatSettings
{
    [CanBeNull]
    public string XPathToDataElements { get; set; }
    FileEncoding FileEncoding { get; set; }
}

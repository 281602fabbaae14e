/*
 * Adds an optional JSON path to the data tokens to the common file import settings.
 */
using System.Xml.Serialization;
using Jalbeno.Framework.Annotations;
using Jalbeno.Core.Import;

namespace Jalbeno.Core.Import;

[XmlRoot]
public class JsonDataImportFileFormatSettings : DataImportFileFormatSettings
{
    [CanBeNull]
    public string JSONPathToDataTokens { get; set; }
    FileEncoding FileEncoding { get; set; }
}

namespace Jalbeno.Dispo.Import
{
  using System.Xml;
  using System.Xml.Schema;
  using System.Xml.Serialization;
  using Jalbeno.Core.Import;
  using Jalbeno.Framework.Validation;

  /// <summary>
  /// The schedule Data import settings.
  /// </summary>
  [XmlRootAttribute]
  public class ScheduleDataImportSettings : IDataImportSettings, IXmlSerializable
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="ScheduleDataImportSettings" /> class.
    /// </summary>
    public ScheduleDataImportSettings()
    {
      // New settings read from the local folder by default; deserialization may set a different
      // source.
      this.ImportSource = ImportSource.FileSystem;
    }

    /// <summary>
    /// Holt oder setzt das Quellverzeichnis, von welchem die Importdateien gelesen werden.
    /// </summary>
    [XmlElement]
    public string SourceDirectory { get; set; }

    /// <summary>
    /// Was soll mit der Datei nach dem Import gemacht werden (in's Archiv verschieben oder löschen)
    /// </summary>
    [XmlElement]
    public FileAction AfterImportAction { get; set; }

    /// <summary>
    /// Gets or sets target folder for after import file move.
    /// </summary>
    [XmlElement]
    public string MoveFileTargetFolder { get; set; }

    /// <summary>
    /// Der Type der Datei (ANSI oder Unicode)
    /// </summary>
    [XmlElement]
    public FileEncoding FileEncoding { get; set; }

    /// <summary>
    /// Gets or sets the import source.
    /// </summary>
    /// <value>
    /// The import source.
    /// </value>
    [XmlElement]
    public ImportSource ImportSource { get; set; }

    /// <summary>
    /// Gets or sets the Url of the source file if ImportSource is URL or FTPServer.
    /// </summary>
    /// <value>
    /// The source file URL.
    /// </value>
    [XmlElement]
    public string SourceFileUrl { get; set; }

    /// <summary>
    /// Holt oder sent den Benutzernamen, falls eine Identifizierung notwendig ist.
    /// </summary>
    /// <value>
    /// Der Benutzername
    /// </value>
    public string UserName { get; set; }

    /// <summary>
    /// Holt oder sent das Passwort, falls eine Identifizierung notwendig ist.
    /// </summary>
    /// <value>
    /// Das Passwort
    /// </value>
    public string Password { get; set; }

    /// <summary>
    /// Holt oder setzt die Folders.
    /// </summary>
    /// <value>
    /// Die Folders
    /// </value>
    public string Folders { get; set; }

    /// <summary>
    /// Holt oder setzt den QueryParameter.
    /// </summary>
    /// <value>
    /// Der QueryParameter
    /// </value>
    public string QueryParameter { get; set; }

    /// <summary>
    /// Gets or sets the download target folder.
    /// in which downloaded files will be saved
    /// </summary>
    [XmlElement]
    public string DownloadTargetFolder { get; set; }

    /// <summary>
    ///  Return full path of download target folder
    ///  If '%temp%' then path of temp folder
    /// </summary>
    /// <returns>Full download folder path</returns>
    public string GetDownloadTargetFolder()
    {
      // Empty or "%temp%" in any casing resolves to the user's temp path, which ends with a
      // directory separator.
      if (string.IsNullOrEmpty(this.DownloadTargetFolder) || this.DownloadTargetFolder.Equals("%temp%", System.StringComparison.OrdinalIgnoreCase))
      {
        return System.IO.Path.GetTempPath();
      }

      // Any other value is returned as it is, without expanding environment variables or making it
      // absolute.
      return this.DownloadTargetFolder;
    }

    /// <summary>
    /// Sorgt dafür, dass die Einstellungen für diese Importeinstellung gültig sind
    /// (und gibt falsch oder gültig zurück)
    /// </summary>
    /// <returns>
    /// Das Ergebnis der Validierung
    /// </returns>
    public ValidationResult Validate()
    {
      // Only the provider settings are validated; this throws NullReferenceException if
      // ScheduleDataImportProviderSettings is null.
      return this.ScheduleDataImportProviderSettings.Validate();
    }

    /// <summary>
    /// Gets or sets the idp provider settings.
    /// </summary>
    public IScheduleDataImportProviderSettings ScheduleDataImportProviderSettings { get; set; }

    /// <summary>
    /// Gets or sets the schedule provider id.
    /// </summary>
    public string ScheduleDataImportProviderId { get; set; }

    /// <summary>
    /// Gets or sets the email receivers.
    /// </summary>
    public string EmailReceivers { get; set; }

    /// <summary>
    /// Gibt ein <see cref="T:System.Xml.Schema.XmlSchema" />, welches die XML-Schema-Representation des Objektes beschreibt, das mit <see cref="M:System.Xml.Serialization.IXmlSerializable.WriteXml(System.Xml.XmlWriter)" /> serialisiert worden ist, und von <see cref="M:System.Xml.Serialization.IXmlSerializable.ReadXml(System.Xml.XmlReader)" /> benutzt wird, zurück, wenn eine benutzerdefinierte serialisierung angewendet wird.
    /// </summary>
    /// <returns>
    /// Ein <see cref="T:System.Xml.Schema.XmlSchema" />, welches die Klasse korrekt beschreibt.
    /// </returns>
    public XmlSchema GetSchema()
    {
      // IXmlSerializable expects null from GetSchema; the layout is defined by the reader and
      // writer methods below.
      return null;
    }

    /// <summary>
    /// Erzeugt ein Objekt von seiner XML-Representation.
    /// </summary>
    /// <param name="reader">Der <see cref="T:System.Xml.XmlReader" /> Stream, von welchem das Objekt deserialisiert wird.</param>
    public void ReadXml(XmlReader reader)
    {
      // Reading and writing are handed to ScheduleDataImportSettingsXmlSerializer, so the
      // XmlElement attributes on these properties are not what sets the XML layout.
      ScheduleDataImportSettingsXmlSerializer serializer = new ScheduleDataImportSettingsXmlSerializer();
      serializer.ReadXml(this, reader);
    }

    /// <summary>
    /// Konvertiert ein Objekt von seiner XML-Representation.
    /// </summary>
    /// <param name="writer">Der <see cref="T:System.Xml.XmlWriter" />, wo das Objekt serialisiert wird</param>
    public void WriteXml(XmlWriter writer)
    {
      ScheduleDataImportSettingsXmlSerializer serializer = new ScheduleDataImportSettingsXmlSerializer();
      serializer.WriteXml(writer, this);
    }
  }
}

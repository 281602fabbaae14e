namespace Jalbeno.Dispo.Import
{
  using System.Collections.Generic;
  using System.Xml.Serialization;
  using Jalbeno.Dispo.Properties;
  using Jalbeno.Framework.Validation;

  /// <summary>
  /// Eine settings klasse für den EVIS Schedule Data Import Provider
  /// </summary>
  [XmlRoot]
  public class EvisScheduleDataImportProviderSettings : IScheduleDataImportProviderSettings
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="EvisScheduleDataImportProviderSettings"/> class.
    /// </summary>
    public EvisScheduleDataImportProviderSettings()
    {
    }

    /// <summary>
    /// Gets or sets id der zu importierenden Produktion
    /// </summary>
    [XmlElement]
    public int? ProductionId { get; set; }

    /// <summary>
    /// Sorgt dafür, dass die Einstellungen für diese Importeinstellung gültig sind
    /// (und gibt falsch oder gültig zurück)
    /// </summary>
    /// <returns>
    /// Das Ergebnis der Validierung
    /// </returns>
    public ValidationResult Validate()
    {
      // Messages are collected in a list so that further checks can be added; the result succeeds
      // only when the list stays empty.
      var validationMessages = new List<string>();
      // ProductionId is nullable so that a missing value can be told apart from zero; only null
      // fails here, and zero or negative ids pass.
      if (!this.ProductionId.HasValue)
      {
        validationMessages.Add(Resources.ScheduleDataImportSettings_Verify_ProductionMissing);
      }

      if (validationMessages.Count == 0)
      {
        return ValidationResult.Succeeded();
      }

      // At present this path is reached only when ProductionId is null, giving exactly one
      // message.
      return ValidationResult.Failed(validationMessages);
    }
  }
}

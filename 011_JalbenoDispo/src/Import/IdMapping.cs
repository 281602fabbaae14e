namespace Jalbeno.Dispo.Import
{
  using System.Xml.Serialization;

  /// <summary>
  /// Defines id mapping between Jalbeno and external system.
  /// </summary>
  [XmlRoot]
  public class IdMapping
  {
    /// <summary>
    /// Gets or sets id in jalbeno for external system id.
    /// </summary>
    public int IdInJalbeno { get; set; }

    /// <summary>
    /// Gets or sets id in external system.
    /// </summary>
    public int IdInExternalSystem { get; set; }
  }
}

using System.Text;
using System.Xml.Serialization;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.AttributeClasses;

namespace Jalbeno.Order.Settings
{
  [SettingsInfo( "OrderSettings", "General" )]
  [XmlRoot]
  public class OrderSettings
  {
    public OrderSettings()
    {
      // Both lists start empty so callers can add to them at once; Conditions is not created here
      // and stays null until set or deserialized.
      DeliveryAddresses = new List<DeliveryAddress>();
      TransportModes = new List<string>();
    }

    /// <summary>
    /// liste mit den Lieferadressen
    /// </summary>
    public List<DeliveryAddress> DeliveryAddresses { get; set; }

    /// <summary>
    /// Liste mit den Transportarten
    /// </summary>
    public List<string> TransportModes { get; set; }

    /// <summary>
    /// Liste mit den Zahlungsbedingungen
    /// </summary>
    public List<ConditionOfPayment> Conditions { get; set; }

    /// <summary>
    /// Soll beim starten die Währungswerte geholt werden
    /// </summary>
    public bool AutoUpdateCurrencyValuesAtStart { get; set; }
  }

  public class DeliveryAddress : IDataClass
  {
    /// <summary>
    /// Name der Lieferadresse
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// adresse
    /// </summary>
    [XmlIgnore]
    public string Address { get; set; }

    /// <summary>
    /// Textstubstitute für Adresse
    /// </summary>
    [XmlElement]
    public byte[] TextSubstitute
    {
      // Address is written to XML as UTF-8 bytes instead of plain text; this throws if Address is
      // null when serialized.
      get { return Encoding.UTF8.GetBytes( Address ); }
      // Reading the XML restores Address from those bytes, so the byte form and Address must
      // always stay in step.
      set { Address = Encoding.UTF8.GetString( value ); }
    }

    /// <summary>
    /// Not supported
    /// </summary>
    /// <param name="message"></param>
    /// <returns></returns>
    public bool Save( out string message )
    {
      // Settings entries have no store of their own, so saving always reports success with no
      // message.
      message = string.Empty;
      return true;
    }

    /// <summary>
    /// Gibt an, ob es sich um eine neue Instanz handelt
    /// </summary>
    [XmlIgnore]
    public bool IsNew { get { return false; } }

    /// <summary>
    /// Gibt an, ob es sich um eine geänderte Instanz handelt
    /// </summary>
    [XmlIgnore]
    public bool IsDirty { get { return false; } }

    /// <summary>
    /// Not supported
    /// </summary>
    /// <returns></returns>
    public bool Delete()
    {
      return true;
    }

    /// <summary>
    /// Nothing is tracked, so there is nothing to roll back.
    /// </summary>
    public void RejectChanges()
    {
      // dummy does nothing
    }
  }

  public class ConditionOfPayment : IDataClass
  {
    /// <summary>
    /// Name der Zahlungsbedingung
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// die eigentlich zahlungsbedigung
    /// </summary>
    [XmlIgnore]
    public string Condition { get; set; }

    /// <summary>
    /// textstubstitute für zahlungsbedingung
    /// </summary>
    [XmlElement]
    public byte[] TextSubstitute
    {
      // Condition is stored as UTF-8 bytes in the XML; this throws if Condition is null when
      // serialized.
      get { return Encoding.UTF8.GetBytes( Condition ); }
      set { Condition = Encoding.UTF8.GetString( value ); }
    }

    /// <summary>
    /// Not SUpported
    /// </summary>
    /// <param name="message"></param>
    /// <returns></returns>
    public bool Save( out string message )
    {
      // Always reports success; these entries are saved together with the settings object, not one
      // by one.
      message = string.Empty;
      return true;
    }

    /// <summary>
    /// Gibt an, ob es sich um eine neue Instanz handelt
    /// </summary>
    [XmlIgnore]
    public bool IsNew { get { return false; } }

    /// <summary>
    /// Gibt an, ob es sich um eine geänderte Instanz handelt
    /// </summary>
    [XmlIgnore]
    public bool IsDirty { get { return false; } }

    /// <summary>
    /// Not supported
    /// </summary>
    /// <returns></returns>
    public bool Delete()
    {
      return true;
    }

    public void RejectChanges()
    {
      // dummy does nothing
    }
  }
}

using System.ComponentModel;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Tools;
using Jalbeno.Core.FieldConverter.Tools;

namespace Jalbeno.Core.Interfaces;

/// <summary>
/// Interface für den Dialog um eine Abwesendheit zu erfassen.
/// </summary>
public interface IPersonAppointmentDetailView
{

    /// <summary>
    /// Gets or sets the person.
    /// </summary>
    /// <value>The person.</value>
    ts_DataPerson Person { get; set; }

    /// <summary>
    /// Getter or Setter falls mehere Verträge vorhanden sind
    /// </summary>
    IList<ts_DataContract> Contracts { get; set; }

    /// <summary>
    /// Gets or sets the bonuses.
    /// </summary>
    /// <value>The bonuses.</value>
    [CanBeNull]
    IList<ts_DataBonus> Bonuses { get; set; }

    /// <summary>
    /// Getter or Setter falls der Gewerk Cost Unit Bonus vorhanden ist
    /// </summary>
    ts_DataCostUnit? DefaultCostUnit { get; set; }

    /// <summary>
    /// Gets or sets the period.
    /// </summary>
    /// <value>The period.</value>
    Zeitraum Period { get; set; }

    /// <summary>
    /// Loads the data.
    /// </summary>
    void LoadData();

    /// <summary>
    /// Gibt den aktuellen Tab-Beschriftung aus.
    /// </summary>
    [Localizable(true)]
    string Caption { get; }

    /// <summary>
    /// Gibt die Reihenfolge an.
    /// </summary>
    int Sort { get; }

    /// <summary>
    /// Gibt das bevorzugte Hauptmodul an.
    /// </summary>
    ts_Module PreferredInModul { get; }

    /// <summary>
    /// Druckt den Bonusplan von der aktuellen Person bzw. den Personen.
    /// </summary>
    /// <param name="format">Format in welchem die Ausgabe gerendert wird.</param>
    void Print(OutputFunction format);

    /// <summary>
    /// Speichert den Eintrag.
    /// </summary>
    /// <param name="message">Gibt den Fehlertext zurück.</param>
    /// <returns>Gibt true zurück wenn es erfolgreich war falls beim validieren ein Fehler auftritt falskch sonst.</returns>
    bool Save(out string message);

    /// <summary>
    /// Gibt die Einstellungsitems-Items zurück.
    /// </summary>
    System.Windows.Forms.ToolStripItem[] OptionItems { get; }

    /// <summary>
    /// Gibt die Menuitems-Items zurück.
    /// </summary>
    System.Windows.Forms.ToolStripItem[] MenueItems { get; }

        
}

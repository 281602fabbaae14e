using System.ComponentModel;
using System.Windows.Forms;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Perso;

namespace Jalbeno.Core.Interfaces;

/// <summary>
/// Interface für Produktionsseiten.
/// </summary>
/// <remarks>
/// Die Location und die Size des Controls muss vor
/// dem einfügen in die Seite gesetzt werden.
/// </remarks>
public interface IProductionPage
{
    /// <summary>
    /// Gibt die aktuelle Saison an.
    /// </summary>
    ts_DataSeason CurrentSeason { set; }

    /// <summary>
    /// Gibt das aktuelle Department an.
    /// </summary>
    ts_DataDepartment CurrentDepartment { set; }

    /// <summary>
    /// Gibt die aktuelle Produktion an.
    /// </summary>
    ts_DataProduction CurrentProduction { get; set; }

    /// <summary>
    /// Gibt das Control an, welches in der Produktion angezeigt wird.
    /// </summary>
    Control ProductionControl { get; }

    /// <summary>
    /// Gibt die Referenz auf das Formular.
    /// </summary>
    IProductionForm ProductionForm { set; }

    /// <summary>
    /// Gibt den Titel an.
    /// </summary>
    [Localizable(true)]
    string Caption { get; }

    /// <summary>
    /// Gibt die xml-Sektion an (bei Spezialformular vorsehen).
    /// </summary>
    string Section { get; }

    /// <summary>
    /// Gibt die Reihenfolge an.
    /// </summary>
    int Sort { get; }

    /// <summary>
    /// Aktualisiert die Daten im UI.
    /// Wird aufgerufen, wenn die Daten neu aktualisiert werden müssen.
    /// </summary>
    void RefreshData();

    /// <summary>
    /// Prüft die Änderungen der Seite, zeigt bei Bedarf eine
    /// Nachfrage an, ob gespeichert werden soll.
    /// </summary>
    /// <returns>True, wenn die Seite geschlossen werden darf, sonst false.</returns>
    bool ValidateChanges();

    /// <summary>
    /// Speichert die gemachten Änderungen auf der Seite.
    /// </summary>
    /// <param name="message">Gibt die Fehlernachricht aus.</param>
    /// <returns>Gibt true zurück, wenn gespeichert werden konnte, sonst false, wenn nicht gespeichtert werden kann oder ein Fehler auftrat.</returns>
    bool Save(out string message);

    /// <summary>
    /// Holt Einstellungen aus der Xml- Datei und nutzt sie.
    /// </summary>
    void SaveSettings();

    /// <summary>
    /// Prüft die aktuelle Seite auf Verfügbarkeit.
    /// </summary>
    bool IsAvailable();
}

using Jalbeno.DataClasses.Perso;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core.Interfaces;

/// <summary>
/// Stellt die Oberfläche eines einzelnen
/// Rosteneintrages dar, die verwendet wird
/// um Einträge im Dienstplan zu ändern
/// </summary>
public interface IRosterEntryPageControl
{
    /// <summary>
    /// Gibt den zu bearbeitenden Dienstplaneintrag an
    /// </summary>
    [NotNull]
    DutyDay DayEntry { get; set; }

    /// <summary>
    /// Gibt den Dienstplanmanager für die
    /// Änderung an
    /// </summary>
    IDutyRosterManager? DutyRosterManager { get; set; }

    /// <summary>
    /// Änderungen verwerfen
    /// </summary>
    void RejectChanges();

    /// <summary>
    /// Die aktuellen Änderungen speichern
    /// </summary>
    void Save();
}

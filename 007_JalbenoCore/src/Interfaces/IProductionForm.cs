using System.ComponentModel;
using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.Core.Interfaces;

/// <summary>
/// Interface für das Produktions benutzerdefinierte Formular
/// </summary>
public interface IProductionForm
{
    /// <summary>
    /// Gibt die aktuelle Produktion zurück.
    /// </summary>
    ts_DataProduction CurrentProduction { get; set; }

    /// <summary>
    /// Speichert den Datensatz ab.
    /// </summary>
    /// <param name="withConfirmation">Mit Bestätigung anzeigen.</param>
    /// <returns>Wenn Speicherung erfolgreich, true, sonst false.</returns>
    bool Save(bool withConfirmation);

    /// <summary>
    /// Initialisiert die Daten im Formular.
    /// </summary>
    void RefreshData();

    /// <summary>
    /// Wenn diese Page aktiv ist, dann true zurückgeben, sonst false.
    /// </summary>
    /// <param name="page">Zu prüfende Seite.</param>
    /// <returns>Wenn diese Page aktiv ist, dann true zurückgeben, sonst false.</returns>
    bool IsPageActivePage(IProductionPage page);

    /// <summary>
    /// Liest die Produktionsliste neu ein.
    /// </summary>
    void UpdateProductionList();

    /// <summary>
    /// Tritt ein, wenn die Produktion geschlossen wird.
    /// </summary>
    event CancelEventHandler ProductionFormClose;
}

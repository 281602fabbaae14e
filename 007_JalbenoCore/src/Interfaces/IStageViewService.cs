using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.Core.Interfaces;

/// <summary>
/// Methoden für Aktionen in der Bühnenansicht.
/// </summary>
public interface IStageViewService
{
    /// <summary>
    /// Zeigt die Formular/Dialog an um einer Bühne/Gast/Lagerort zu bearbeiten.
    /// </summary>
    /// <param name="stage">Bühne/Gast/Lagerort welcher im Detail angezeigt werden soll.</param>
    void OpenStageDetailsView(ts_DataLocation stage);
}

using System.Windows.Forms;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core.Interfaces;

/// <summary>
/// Service für die Personenstatusansicht
/// </summary>
public interface IPersStatusViewService
{
    /// <summary>
    /// Öffnet einen Detaildialog für einen Personenstatus.
    /// </summary>
    /// <param name="persStatus">Personenstatus.</param>
    /// <param name="owner">Elternfenster.</param>
    /// <returns>Zeigt true, wenn neue Daten addiert wurden, ansonsten false.</returns>
    bool OpenPersStatusDetailsDialog([NotNull] ts_DataPersStatus persStatus, [CanBeNull] IWin32Window owner);

    /// <summary>
    /// Zeigt eine Überlappungsansicht mit den Personenstatuseinträgen an.
    /// </summary>
    /// <param name="checks">Überprüfungen.</param>
    /// <param name="owner">Elternfenster.</param>
    /// <returns>Wenn nicht abgebrochen wurde, true, sonst false.</returns>
    OperationResult ShowPersStatusOperlaps([NotNull] IList<ICheckObjects> checks, [CanBeNull] IWin32Window owner);

    /// <summary>
    /// Speichert den Personenstatus.
    /// </summary>
    /// <param name="persStatus">Personenstatus.</param>
    /// <param name="owner">Elternfenster.</param>
    /// <returns>Zeigt true, wenn neue Daten addiert wurden, ansonsten false.</returns>
    bool SavePersStatus([NotNull] ts_DataPersStatus persStatus, [CanBeNull] IWin32Window owner);

    /// <summary>
    /// Speichert die neuen Einträge der Abwesenheit und ersetzt alte Einträge.
    /// </summary>
    /// <param name="newEntries">Neue Einträge.</param>
    /// <param name="owner">Elternfenster.</param>
    /// <returns>Wenn Speicherung erfolgreich, true, sonst false.</returns>
    bool SavePersStatus(List<ts_DataPersStatus> newEntries, [CanBeNull] IWin32Window owner);

    /// <summary>
    /// Fügt einen Personenstatus in die Zwischenablage, sodass man diesen
    /// in andere Anwendungen wiederverwerten kann.
    /// </summary>
    /// <param name="absenteeism">Abwesenheit, welche in das Clipboard kopiert wird.</param>
    void PutAbsenteeismToClipboard(ts_DataPersStatus absenteeism);

    /// <summary>
    /// Bestimmt einen Personenstatus, welcher sich eventuell in der Zwischenablage befindet.
    /// </summary>
    /// <returns>Gibt den Personenstatus zurück, welcher sich in der Zwischenablage befindet, ansonsten null.</returns>
    [CanBeNull]
    ts_DataPersStatus GetAbsenteeismFromClipboard();

    /// <summary>
    /// Kopiert ts_DataPersStatus.
    /// </summary>
    /// <param name="source">Quelle, welche kopiert wird.</param>
    /// <returns>Kopie der Quelle.</returns>
    ts_DataPersStatus CopyAbsenteeism(ts_DataPersStatus source);

    /// <summary>
    /// Bestimmt, ob eine Abwesenheit aus der Zwischenablage geholt werden kann.
    /// </summary>
    /// <returns>Gibt true zurück, wenn in der Zwischenablage eine Abwesenheit vorhanden ist, ansonsten false.</returns>
    bool CanGetAbsenteeismFromClipboard();
}

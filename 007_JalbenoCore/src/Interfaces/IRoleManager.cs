using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework;

namespace Jalbeno.Core.Interfaces;

/// <summary>
/// Manager für die Verwaltung von Dienstrollen.
/// </summary>
public interface IRoleManager
{
    /// <summary>
    /// Generiert die Liste der verknüpften Daten mit einer Rolle.
    /// </summary>
    /// <param name="role">Rolle.</param>
    /// <param name="relatedData">
    /// Enthält eine Liste mit Datenqellen, die die Rolle blockieren. Das erste Item des Tuple listet den Datanamen auf, das zweite Item den Anzahl der
    /// Referenzen.
    /// </param>
    /// <returns>Liste von mit einer Rolle verknüpften Daten.</returns>
    IEnumerable<ICheckObjects> GetRelatedDataChecks(ts_DataRole role, IList<Tuple<string, int>> relatedData);
}

using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core.Interfaces;

/// <summary>
/// Creates and reads time account month values per contract. CreateNewTimeAccountEntry always
/// returns a new entry. GetTimeAccountEntriesYearDebit creates the year entry when none exists yet,
/// so calling it has side effects, and it never returns null.
/// </summary>
public interface ITimeAccountEntryDataService
{
    /// <summary>
    /// Erstellt einen neuen Monatseintrag für die gegebenen Vertrag.
    /// </summary>
    /// <param name="contract">Vertrag.</param>
    /// <returns>Neuer Monatseintrag.</returns>
    [NotNull]
    ts_DataTimeAccountMonthValue CreateNewTimeAccountEntry([NotNull] ts_DataContract contract);
        
    /// <summary>
    /// Holt einen Jahreseintrag für einen bestehenden Monatseintrag, falls der Eintrag noch nicht vorhanden ist,
    /// wird automatisch ein neuer erstellt.
    /// </summary>
    /// <param name="contract">Vertrag zu welchem das Sollstunden gesucht werden sollen.</param>
    /// <returns>Jahreseintrag.</returns>
    [NotNull]
    ts_DataTimeAccountMonthValue_C GetTimeAccountEntriesYearDebit(ts_DataContract contract);
}

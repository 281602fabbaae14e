using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core.Interfaces;

/// <summary>
/// Interface welches das Filter Control für die Personenansicht beschreibst
/// </summary>
public interface IPersonsFilterControl : IPersonsTabControl
{
    /// <summary>
    /// Setzt anhand eines Filter die Filtereigenschaften am Control
    /// </summary>
    /// <param name="filter">Filter</param>
    void SetFilterConditions([NotNull] ExtendedPersonFilter filter);
        
    /// <summary>
    /// Gibt zurück ob der Filter ausgewählt wurde
    /// </summary>
    bool HasCondition { get; }

    /// <summary>
    /// Setzt den Filter auf den Anfangszustand
    /// </summary>
    void ResetFilter();

    /// <summary>
    /// Führt die Daten Sucheiner Personenansicht aus.
    /// </summary>
    void LoadData();

}

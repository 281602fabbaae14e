using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core.Interfaces;

/// <summary>
/// Interface welches ein Tab Control mit der Personenansicht
/// beschreibt.
/// </summary>
public interface IPersonsTabControl
{
    /// <summary>
    /// Die Überschrift des Suchfensters
    /// </summary>
    /// <value>The caption.</value>
    [LocalizationRequired]
    [NotNull]
    string Caption { get; }

    /// <summary>
    /// Gibt die Reihenfolge an.
    /// </summary>
    int Sort { get; }

}

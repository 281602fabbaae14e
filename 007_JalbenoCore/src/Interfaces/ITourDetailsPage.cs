using Jalbeno.Core.Regions;

namespace Jalbeno.Core.Interfaces;

/// <summary>
/// Repäsentiert eine Seite in den Reisedetails.
/// </summary>
public interface ITourDetailsPage : IPage
{
    /// <summary>
    /// Speichert die Änderungen auf einer Einstellungsseite.
    /// </summary>
    void Save();

    /// <summary>
    /// Gibt an, ob die Einstellungsseite geändert wurden.
    /// </summary>
    bool IsDirty { get; }

    /// <summary>
    /// Gibt an, ob die Einstellungsseite sichtbar ist.
    /// </summary>
    bool IsVisible { get; }
}

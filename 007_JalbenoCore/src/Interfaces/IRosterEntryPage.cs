using System.Drawing;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core.Interfaces;

/// <summary>
/// Stellt die Rosteneintragsseite Oberfläche dar,
/// die verwendet wird um Einträge im Dienstplan
/// zu ändern
/// </summary>
public interface IRosterEntryPage
{
    /// <summary>
    /// Gibt das Rosteneintrag Control an.
    /// </summary>
    IRosterEntryPageControl RosterEntryControl { get; }

    /// <summary>
    /// Gibt an, ob die Oberfläche bereits inialisiert wurde
    /// </summary>
    bool IsControlInitialized { get; }

    /// <summary>
    /// Gibt die Reihenfolge an.
    /// </summary>
    int Sort { get; }

    /// <summary>
    /// Gibt die Seitenbeschriftung an.
    /// </summary>
    [LocalizationRequired]
    string Caption { get; }

    /// <summary>
    /// Gibt das Rosteneintrag Seitenbild an.
    /// </summary>
    Image Image { get; }
}

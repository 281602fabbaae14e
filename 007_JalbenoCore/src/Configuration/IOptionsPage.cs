using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core.Configuration;

/// <summary>
/// Represents an Options Page displayed in Tools.Options.
/// </summary>
public interface IOptionsPage
{
    /// <summary>
    /// Gets the order index which is used to sort all pages.
    /// </summary>
    int OrderIndex { get; }

    /// <summary>
    /// Gets the caption of this page that is displayed in UI.
    /// </summary>
    [LocalizationRequired]
    [NotNull]
    string PageCaption { get; }

    /// <summary>
    /// Gets a UI control instance with all configure settings.
    /// </summary>
    [NotNull]
    object OptionsControl { get; }

    /// <summary>
    /// Called after the options had an "Ok" and should be processed (saved).
    /// </summary>
    void SaveSettings();

    /// <summary>
    /// Called to load and initialize settings.
    /// </summary>
    void LoadSettings();

    /// <summary>
    /// Gets a value indicating whether this object holds and persists user settings.
    /// </summary>
    bool IsUserSetting { get; }

    /// <summary>
    /// Gets a category identifier of this OptionsPage. 
    /// With this identifier multiple option pages can be grouped in a common child tree node.
    /// </summary>
    /// <remarks>If this value is null or empty then the option page will be attached to the root tree node directly.</remarks>
    [NotNull]
    [LocalizationRequired]
    string Category { get; }

    /// <summary>
    /// Gets a help-topic id that refers to the help section that will be shown for this option page.
    /// </summary>
    [CanBeNull]
    [LocalizationRequired(false)]
    string HelpTopic { get; }
}

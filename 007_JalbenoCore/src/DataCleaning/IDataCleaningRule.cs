using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core.DataCleaning;

/// <summary>
/// One clean-up rule; its settings object must be of SettingsType to be loaded, shown and saved.
/// </summary>
public interface IDataCleaningRule
{
    /// <summary>
    /// Gets a unique ID for this rule.
    /// </summary>
    [LocalizationRequired(false)]
    string Id { get; }

    /// <summary>
    /// Gets the expected settings type that this rule can load and save.
    /// </summary>
    System.Type SettingsType { get; }

    /// <summary>
    /// Gets the full type name of a UserControl for the UI that is able to configure this rule.
    /// </summary>
    string SettingsControlTypeName { get; }

    /// <summary>
    /// Creates a new and initialized settings object.
    /// This method is allows the settings control to get a fresh settings objects, e.g. when the user clears his settings.
    /// </summary>
    object CreateNewSettings();

    /// <summary>
    /// Gets the name of this rule.
    /// </summary>
    string Name { get; }

    /// <summary>
    /// Gets the index that defines the rule order in lists.
    /// </summary>
    int OrderIndex { get; }

    /// <summary>
    /// Gets a description of all settings.
    /// </summary>
    string GetCleaningInfo(object settings);

    /// <summary>
    /// Cleans the database.
    /// </summary>
    string PerformCleaning(object settings);
}

/*
 * Holds fixed SettingsInfo section and key pairs with no Context, for the settings-service
 * overloads that take a SettingsInfo.
 */
namespace Jalbeno.Core.Settings;

public static class KnownSettingsInfo
{
    public static readonly SettingsInfo UserColors = new()
    {
        Section = "UserColorSettingsSection",
        Key = "UserColorSettingsKey"
    };

    public static readonly SettingsInfo LoadAllCastForEnsembleContractsInReport = new()
    {
        Section = "MiscSystemSettings",
        Key = "LoadAllCastForEnsembleContractsInReport"
    };
}

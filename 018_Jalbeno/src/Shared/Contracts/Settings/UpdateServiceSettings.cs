/*
 * Holds the update location string under the Update-Service SettingsInfo tag.
 */
using Jalbeno.DataClasses.AttributeClasses;

namespace Jalbeno.Shared.Contracts.Settings;

[SettingsInfo("Update-Service", "Update-Service-Settings")]
public class UpdateServiceSettings
{
    public string UpdateLocation { get; set; }
}

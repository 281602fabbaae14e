/*
 * Writes an UpdateInfo.json with a known version into a fresh temp folder and stores that folder
 * as the global update location. Then the admin's get-update-version answer must contain that
 * version, and the folder is removed.
 */
using Jalbeno.Core.Settings;
using Jalbeno.Shared.Contracts.Settings;
using Jalbeno.Tests.Server;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace Jalbeno.Tests.Routes;

/// <summary>Get-update-version answers the version of the update folder's UpdateInfo.json.</summary>
[Collection(ServerFactory.Collection)]
public class ClientUpdateRouteTests(ServerFactory factory)
{
    [Fact]
    public async Task TheUpdateVersionIsReadFromTheUpdateFolder()
    {
        var client = await RouteClient.SignIn(factory, ServerFactory.AdminName);
        var folder = Directory.CreateTempSubdirectory("jalbeno-updates-").FullName;
        File.WriteAllText(Path.Combine(folder, "UpdateInfo.json"), """{ "UpdateVersion": "7.3.12.4" }""");
        // The settings service is resolved from a scope of its own, which is disposed once the
        // setting is written and before the request goes out.
        using (var scope = factory.Services.CreateScope())
            scope.ServiceProvider.GetRequiredService<ISettingsService>().SetGlobalSetting(new UpdateServiceSettings { UpdateLocation = folder });

        Assert.Contains("7.3.12.4", await client.GetStringAsync("api/updates/client/get-update-version"));
        Directory.Delete(folder, true);
    }
}

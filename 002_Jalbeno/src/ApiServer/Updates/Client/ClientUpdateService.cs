/*
 * Serves client update files from a configured directory on disk. The constructor reads
 * UpdateServiceSettings and throws ConfigurationException if the settings or location are missing,
 * or if the directory does not exist. As a result, a constructed instance always has a location
 * that existed at startup. The version is read from an UpdateInfo file in that directory, files
 * are opened as streams by name, and verification reports which requested names exist.
 */
using System.Text;
using Microsoft.IdentityModel.Tokens;
using Jalbeno.Framework.Extensions;
using Jalbeno.DataTypes.Exceptions;
using Jalbeno.Core.Settings;
using Jalbeno.Shared.Contracts.Settings;
using Jalbeno.Update.Config;

namespace Jalbeno.ApiServer.Updates.Client;

public class ClientUpdateService
{
    private readonly UpdateServiceSettings _updateSettings;
    private readonly string _updateLocation;

    public ClientUpdateService(ISettingsService settingsService)
    {
        _updateSettings = settingsService.GetGlobalSetting<UpdateServiceSettings>() ??
                          throw new ConfigurationException("Update settings not configured", true);

        _updateLocation = _updateSettings.UpdateLocation;

        if (_updateLocation.IsNullOrEmpty())
        {
            throw new ConfigurationException("Update location not configured", true);
        }

        // Make sure the direcory exists
        if (!Directory.Exists(_updateLocation))
        {
            throw new ConfigurationException("Invalid update loacation directory", true);
        }
    }

    public Version? GetUpdateVersion()
    {
        // The info file is reloaded on each call, so replacing it on disk changes the reported
        // version without a restart.
        var updateInfo =
            UpdateInfo.LoadFromFile(PathTools.GetFilePathWithinDirectory(_updateSettings.UpdateLocation,
                UpdateInfo.DefaultFileName), Encoding.UTF8);

        return updateInfo.UpdateVersion;
    }

    public async Task<FileStream> GetUpdateFile(string fileName)
    {
        return await IOService.ReadFileStreamFromDiskAsync(
            PathTools.GetFilePathWithinDirectory(_updateSettings?.UpdateLocation, fileName));
    }

    public VerifyUpdateFilesResponse VerifyUpdateFiles(VerifyUpdateFilesRequest request)
    {
        var updateFiles = new List<string>();

        // Files are checked in request order, and a missing required file ends the loop
        // immediately.
        foreach (var file in request.UpdateFiles)
        {
            var filePath = PathTools.GetFilePathWithinDirectory(_updateSettings?.UpdateLocation, file.FileName);

            if (File.Exists(filePath))
            {
                // Only existing files are recorded, and missing optional files are silently
                // skipped.
                updateFiles.Add(file.FileName);
            }
            // File doesn't exist
            else if (!file.IsOptional)
            {
                // File is required, so the verification fails
                return new VerifyUpdateFilesResponse()
                {
                    Success = false
                };
            }
        }

        // Example: a (present), b (missing, optional), c (missing, required) gives Success false
        // with VerifiedFiles unset; without c it gives Success true and VerifiedFiles [a].
        return new VerifyUpdateFilesResponse()
        {
            Success = true,
            VerifiedFiles = updateFiles
        };
    }
}

/*
 * Immutable settings records for the API server: an SMTP test outcome, website access and
 * authentication options, and app server connection details.
 */
using Jalbeno.Shared.Contracts.Settings;

namespace Jalbeno.ApiServer.Settings
{
    /// <summary>
    /// With no arguments, the result reports success and carries no error message.
    /// </summary>
    public record TestSmtpSettingsResult(bool success = true, string? ErrorMessage = null);
    public record WebsiteSettings(string BaseUrl, bool AllowPublicAccess, bool ValidateWindowsCredentials, AuthenticationFactorSettings AuthenticationFactorSettings);
    public record AppServerSettings(string AppServerUrl, bool UseAppServerAttachments);
}

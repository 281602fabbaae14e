using System.Net.Http.Json;
using Microsoft.Exchange.WebServices.Data;
using Microsoft.Extensions.Logging;
using Jalbeno.Framework.ExchangeWebService.Authentication;

namespace Jalbeno.JobAgent.ExchangeCalendarSynchronisationJob;

public static partial class Service
{
    /// <summary>
    /// Connects with the configured credentials (OAuth app, default credentials, or user name and password) to the
    /// configured URL, else to the one autodiscover finds for the account; with an impersonated id the service acts as
    /// that mailbox.
    /// </summary>
    public static ExchangeService ConnectToServiceWithImpersonation(ExchangeConnectionData connectionData, ILogger logger,
        string? impersonatedUserId, ConnectingIdType? connectingIdType)
    {
        var data = connectionData.WithEncryptedPasswords();
        var service = new ExchangeService(data.Version);

        if (data.UseOAuth)
            service.Credentials = new OAuthCredentials(GetAppToken(data));
        else if (data.UseDefaultCredentials)
            service.UseDefaultCredentials = true;
        else
            service.Credentials = new WebCredentials(data.UserName, data.Password);

        if (impersonatedUserId != null)
            service.ImpersonatedUserId = new ImpersonatedUserId(connectingIdType ?? ConnectingIdType.SmtpAddress, impersonatedUserId);

        if (data.ServiceUrl != null)
        {
            service.Url = data.ServiceUrl;
        }
        else
        {
            var account = data.EmailAddress ?? data.UserName;
            logger.LogInformation($"Autodiscover of the Exchange service for {account} ...");
            service.AutodiscoverUrl(account, RedirectionUrlValidationCallback);
        }

        return service;
    }

    /// <summary>An app-only token of the Microsoft identity platform (client credentials of the app).</summary>
    private static string GetAppToken(ExchangeConnectionData data)
    {
        using var client = new HttpClient();
        var request = new HttpRequestMessage(HttpMethod.Post,
            $"https://login.microsoftonline.com/{Uri.EscapeDataString(data.TenantId!)}/oauth2/v2.0/token")
        {
            Content = new FormUrlEncodedContent(new Dictionary<string, string>
            {
                ["client_id"] = data.AppId!,
                ["client_secret"] = data.ClientSecret!,
                ["scope"] = "https://outlook.office365.com/.default",
                ["grant_type"] = "client_credentials",
            }),
        };
        using var response = client.Send(request);
        response.EnsureSuccessStatusCode();
        var token = response.Content.ReadFromJsonAsync<Dictionary<string, object>>().GetAwaiter().GetResult();
        return token!["access_token"].ToString()!;
    }
}

/*
 * Builds FluentFTP clients from stored connection settings. The proxy type picks the client class,
 * and then host, port, decrypted credentials and encryption mode are applied to that client. Proxy
 * and server addresses both go through FileTransferTools.GetHostAndPort, so both accept the
 * "host", "host:port" or URL forms.
 */
using System.Diagnostics.CodeAnalysis;
using System.Net;
using FluentFTP;
using FluentFTP.Proxy.SyncProxy;
using Jalbeno.DataClasses;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.FileTransfer.Ftp
{
    public class FtpClientFactory : IFtpClientFactory
    {
        public FtpClient CreateClient(FtpConnectionSettings connectionSettings)
        {
            FtpClient ftpClient;

            // Proxy clients receive their proxy profile in the constructor. Any other proxy type
            // value falls through to a plain client with no proxy.
            if (connectionSettings.ProxyType == FtpProxyType.Http11)
            {
                ftpClient = new FtpClientHttp11Proxy(GetFtpProxyProfile(connectionSettings));
            }
            else if (connectionSettings.ProxyType == FtpProxyType.UserAtHost)
            {
                ftpClient = new FtpClientUserAtHostProxy(GetFtpProxyProfile(connectionSettings));
            }
            else
            {
                ftpClient = new FtpClient();
            }

            // This runs for every branch, so the target server is configured the same way whether
            // or not a proxy is used.
            ConfigureFtpClient(ftpClient, connectionSettings);

            return ftpClient;
        }

        private static FtpProxyProfile GetFtpProxyProfile(FtpConnectionSettings settings)
        {
            // For example, a ProxyServer of "proxy:8080" gives ProxyHost "proxy" and ProxyPort
            // 8080.
            var (host, port) = FileTransferTools.GetHostAndPort(settings.ProxyServer);

            var ftpProxyProfile = new FtpProxyProfile { ProxyHost = host, ProxyPort = port };

            // Proxy credentials are set only when a proxy user name exists, and the stored proxy
            // password is decrypted only in that case.
            if (!string.IsNullOrEmpty(settings.ProxyUser))
            {
                ftpProxyProfile.ProxyCredentials = new NetworkCredential(settings.ProxyUser, ts_Crypto.Decrypt(settings.ProxyPassword));
            }

            return ftpProxyProfile;
        }

        private static void ConfigureFtpClient(FtpClient ftpClient, FtpConnectionSettings connectionSettings)
        {
            var (host, port) = FileTransferTools.GetHostAndPort(connectionSettings.Server);
            ftpClient.Host = host;
            ftpClient.Port = port;

            // Without a user name, no credentials are assigned here and the stored password is
            // never decrypted.
            if (!string.IsNullOrEmpty(connectionSettings.User))
            {
                ftpClient.Credentials = new NetworkCredential(connectionSettings.User, ts_Crypto.Decrypt(connectionSettings.Password));
            }

            ftpClient.Config.EncryptionMode = ConvertEncryptionMode(connectionSettings.EncryptionMode);
        }

        /// <summary>
        /// Maps the project's encryption enum onto FluentFTP's enum with the same member names. Any
        /// other value throws instead of silently choosing a mode.
        /// </summary>
        private static FluentFTP.FtpEncryptionMode ConvertEncryptionMode(FtpEncryptionMode encryptionMode)
        {
            switch (encryptionMode)
            {
                case FtpEncryptionMode.None:
                    return FluentFTP.FtpEncryptionMode.None;
                case FtpEncryptionMode.Implicit:
                    return FluentFTP.FtpEncryptionMode.Implicit;
                case FtpEncryptionMode.Explicit:
                    return FluentFTP.FtpEncryptionMode.Explicit;
                case FtpEncryptionMode.Auto:
                    return FluentFTP.FtpEncryptionMode.Auto;
                default:
                    throw UnexpectedEnumValueException.Build(encryptionMode);
            }
        }
    }
}

/*
 * Creates SSH.NET-backed SFTP clients from FileTransferSettings and tests connections with them.
 * Settings are turned into an SSH.NET ConnectionInfo, which chooses a direct or proxied connection
 * and password or no authentication, and the result is wrapped in SftpFileTransferClient.
 * CreateSftpClient is virtual, so subclasses can change how the SSH.NET client is built.
 * TestConnection goes through the same CreateClient path that real transfers use.
 */
using Renci.SshNet;
using System;
using System.Diagnostics.CodeAnalysis;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.FileTransfer;
using Jalbeno.Framework;
using Jalbeno.Framework.Tools;
using Jalbeno.Core.FileTransfer.Properties;

namespace Jalbeno.Core.FileTransfer.Ssh
{
    public class SftpFileTransferProvider : IFileTransferProvider
    {
        /// <summary>
        /// This is the key of the provider's named registration in the container.
        /// </summary>
        public static readonly string FileTransferProviderId = "SftpFileTransferProvider";

        public virtual string Name
        {
            get { return Resources.SftpFileTransferProvider_Name; }
        }

        public virtual string Id
        {
            get { return FileTransferProviderId; }
        }

        public virtual IFileTransferClient CreateClient(FileTransferSettings settings)
        {
            var connectionInfo = GetSftpConnectionSettings(settings);
            return new SftpFileTransferClient(CreateSftpClient(connectionInfo));
        }

        private ConnectionInfo GetSftpConnectionSettings(FileTransferSettings settings)
        {
            var (host, port) = FileTransferTools.GetHostAndPort(settings.Server);

            if (port == 0)
            {
                port = 22;
            }

            if (settings.ProxyType == ProxyType.None)
            {
                // Password authentication is added only when a user name exists, and the stored
                // password is decrypted only in that case.
                if (!string.IsNullOrEmpty(settings.UserName))
                {
                    return new ConnectionInfo(host, port, settings.UserName, new PasswordAuthenticationMethod(settings.UserName, ts_Crypto.Decrypt(settings.Password)));
                }

                // With no user name, an empty set of authentication methods is passed.
                return new ConnectionInfo(host, port, settings.UserName, new AuthenticationMethod[] { });
            }
            else
            {
                // The proxy address uses the same parsing as the server. The proxy password is
                // decrypted for every proxied connection, whether or not there is a server user.
                var (proxyHost, proxyPort) = FileTransferTools.GetHostAndPort(settings.ProxyServer);

                if (!string.IsNullOrEmpty(settings.UserName))
                {
                    return new ConnectionInfo(host, port, settings.UserName, GetProxyType(settings.ProxyType), proxyHost, proxyPort, settings.ProxyUser, ts_Crypto.Decrypt(settings.ProxyPassword), new PasswordAuthenticationMethod(settings.UserName, ts_Crypto.Decrypt(settings.Password)));
                }

                return new ConnectionInfo(host, port, settings.UserName, GetProxyType(settings.ProxyType), proxyHost, proxyPort, settings.ProxyUser, ts_Crypto.Decrypt(settings.ProxyPassword), new AuthenticationMethod[] { });
            }
        }

        /// <summary>
        /// Maps the stored proxy type onto SSH.NET's ProxyTypes. Any other value throws.
        /// </summary>
        private static ProxyTypes GetProxyType(ProxyType proxyType)
        {
            switch (proxyType)
            {
                case ProxyType.None:
                    return ProxyTypes.None;
                case ProxyType.Socks4:
                    return ProxyTypes.Socks4;
                case ProxyType.Socks5:
                    return ProxyTypes.Socks5;
                case ProxyType.Http:
                    return ProxyTypes.Http;
                default:
                    throw UnexpectedEnumValueException.Build(proxyType);
            }
        }

        protected virtual SftpClient CreateSftpClient(ConnectionInfo connectionInfo)
        {
            return new SftpClient(connectionInfo);
        }

        /// <summary>The proxies GetProxyType maps onto SSH.NET.</summary>
        public virtual ProxyType[] SupportedProxyTypes => new[] { ProxyType.None, ProxyType.Socks4, ProxyType.Socks5, ProxyType.Http };

        public bool SupportsExtendedSettings
        {
            get { return false; }
        }

        public OperationResult<(string log, string debugInfo)> TestConnection(FileTransferSettings settings, bool collectDebugInfo)
        {
            try
            {
                // The using block disposes the client even when Connect or Disconnect throws.
                using (var client = CreateClient(settings))
                {
                    client.Connect();
                    client.Disconnect();
                }

                // On success, both the log and the debug info are empty strings.
                return OperationResult.Succeeded((string.Empty, string.Empty));
            }
            catch (Exception ex)
            {
                // Any exception becomes a failed result instead of propagating. This includes an
                // ArgumentException raised while parsing a malformed server string inside
                // CreateClient.
                return OperationResult.Failed<(string RootPath, string? TraceLog)>(null, ex);
            }
        }
    }
}

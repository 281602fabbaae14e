/*
 * Static helpers that turn user-entered server strings into a host and port, and turn local-style
 * paths into rooted, forward-slash remote paths for the FTP and SFTP clients.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using Jalbeno.Core.FileTransfer.Properties;

namespace Jalbeno.Core.FileTransfer
{
    public static class FileTransferTools
    {
        /// <summary>
        /// Port 0 means no port was given, and callers supply their own default. For example,
        /// "host:2121" gives ("host", 2121), "host" gives ("host", 0), and null or empty gives ("",
        /// 0).
        /// </summary>
        public static (string Host, int Port) GetHostAndPort(string server)
        {
            if (string.IsNullOrEmpty(server))
            {
                return (string.Empty, 0);
            }

            string host;
            int port;

            if (server.StartsWith("ftp://", StringComparison.OrdinalIgnoreCase) ||
                server.StartsWith("ftps://", StringComparison.OrdinalIgnoreCase) ||
                server.StartsWith("http://", StringComparison.OrdinalIgnoreCase) ||
                server.StartsWith("https://", StringComparison.OrdinalIgnoreCase) ||
                server.StartsWith("sftp://", StringComparison.OrdinalIgnoreCase))
            {
                var uri = new Uri(server);
                return (uri.Host, uri.Port < 0 ? 0 : uri.Port);
            }

            if (server.Contains(":"))
            {
                var parts = server.Split(':');

                // More than one colon is rejected, which includes an unbracketed IPv6 address
                // written without a scheme.
                if (parts.Length != 2)
                {
                    throw new ArgumentException(Resources.FileTransferTools_GetHostAndPort_InvalidHostPortFormat, nameof(server));
                }

                host = parts[0];

                if (!int.TryParse(parts[1], out port))
                {
                    throw new ArgumentException(Resources.FileTransferTools_GetHostAndPort_InvalidPort, nameof(server));
                }
            }
            else
            {
                host = server;
                port = 0;
            }

            return (host, port);
        }

        public static string? GetRemoteDirectoryName(string? remoteFilePath)
        {
            if (string.IsNullOrEmpty(remoteFilePath))
            {
                return remoteFilePath;
            }

            // Path.GetDirectoryName may return the platform separator, so its result goes back
            // through GetRemotePath. For example, "/out/a.txt" ends as "/out".
            return GetRemotePath(Path.GetDirectoryName(remoteFilePath));
        }

        public static string? GetRemotePath(string? filePath)
        {
            if (string.IsNullOrEmpty(filePath))
            {
                return filePath;
            }

            // For example, "out\a.txt" becomes "/out/a.txt". Null and empty input are returned
            // unchanged.
            filePath = filePath.Replace('\\', '/');

            if (!filePath.StartsWith("/"))
            {
                filePath = "/" + filePath;
            }

            return filePath;
        }
    }
}

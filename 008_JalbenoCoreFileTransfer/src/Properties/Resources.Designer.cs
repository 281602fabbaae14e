using System.Globalization;
using System.Resources;

namespace Jalbeno.Core.FileTransfer.Properties
{
    /// <summary>The localized strings of the file transfer providers.</summary>
    internal class Resources
    {
        private static ResourceManager s_resourceManager;

        internal static ResourceManager ResourceManager => s_resourceManager ??= new ResourceManager("Jalbeno.Core.FileTransfer.Properties.Resources", typeof(Resources).Assembly);

        internal static CultureInfo Culture { get; set; }

        /// <summary>Looks up a localized string similar to Die Serveradresse muss die Form Host:Port haben.</summary>
        internal static string FileTransferTools_GetHostAndPort_InvalidHostPortFormat => ResourceManager.GetString("FileTransferTools_GetHostAndPort_InvalidHostPortFormat", Culture);

        /// <summary>Looks up a localized string similar to Der Port der Serveradresse ist keine Zahl.</summary>
        internal static string FileTransferTools_GetHostAndPort_InvalidPort => ResourceManager.GetString("FileTransferTools_GetHostAndPort_InvalidPort", Culture);

        /// <summary>Looks up a localized string similar to FTP</summary>
        internal static string FtpFileTransferProvider_Name => ResourceManager.GetString("FtpFileTransferProvider_Name", Culture);

        /// <summary>Looks up a localized string similar to FTP mit automatischer Verschlüsselung (FTPS)</summary>
        internal static string FtpWithAutoEncryptionFileTransferProvider_Name => ResourceManager.GetString("FtpWithAutoEncryptionFileTransferProvider_Name", Culture);

        /// <summary>Looks up a localized string similar to FTP mit expliziter Verschlüsselung (FTPES)</summary>
        internal static string FtpWithExplicitEncryptionFileTransferProvider_Name => ResourceManager.GetString("FtpWithExplicitEncryptionFileTransferProvider_Name", Culture);

        /// <summary>Looks up a localized string similar to SFTP (SSH)</summary>
        internal static string SftpFileTransferProvider_Name => ResourceManager.GetString("SftpFileTransferProvider_Name", Culture);

        /// <summary>Looks up a localized string similar to FTP (WebRequest)</summary>
        internal static string WebRequestFileTransferProvider_Name => ResourceManager.GetString("WebRequestFileTransferProvider_Name", Culture);
    }
}

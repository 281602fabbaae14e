using Jalbeno.DataClasses.FileTransfer;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Localization;

namespace Jalbeno.Core.FileTransfer
{
    /// <summary>
    /// Represents a file transfer provider.
    /// </summary>
    public interface IFileTransferProvider
    {
        /// <summary>
        /// The provider's name. E.g. FTP or the like.
        /// </summary>
        [LocalizationRequired]
        string Name { get; }

        /// <summary>
        /// Identifies the provider independently of its localized Name.
        /// </summary>
        string Id { get; }

        /// <summary>
        /// The returned client is IDisposable and is owned by the caller, who must dispose it.
        /// </summary>
        IFileTransferClient CreateClient(FileTransferSettings settings);

        ProxyType[] SupportedProxyTypes { get; }

        bool SupportsExtendedSettings { get; }

        /// <summary>
        /// Returns the server answer and any exception message together. collectDebugInfo asks for
        /// extra diagnostic output.
        /// </summary>
        OperationResult<(string log, string debugInfo)> TestConnection(FileTransferSettings fileTransferSettings, bool collectDebugInfo);

    }
}

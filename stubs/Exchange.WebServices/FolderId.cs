// Stand-in for Microsoft.Exchange.WebServices.Data.FolderId (EWS Managed API, not served): a folder by its unique id,
// or a mailbox's well-known folder.
namespace Microsoft.Exchange.WebServices.Data
{
    public class FolderId
    {
        public FolderId(string uniqueId) { UniqueId = uniqueId; }
        public FolderId(WellKnownFolderName folderName) { FolderName = folderName; }
        public FolderId(WellKnownFolderName folderName, Mailbox mailbox) { FolderName = folderName; Mailbox = mailbox; }

        public string UniqueId { get; }
        public WellKnownFolderName? FolderName { get; }
        public Mailbox Mailbox { get; }

        public override string ToString() => UniqueId ?? $"{FolderName} ({Mailbox?.Address})";
    }
}

// Part of the Exchange Web Services stand-in: the mailboxes, calendar folders and appointments the stand-in server
// holds, in memory for the life of the process. A mailbox is named by its SMTP address.
using System;
using System.Collections.Generic;

namespace Microsoft.Exchange.WebServices.Data
{
    internal static class ExchangeStore
    {
        internal sealed class FolderRecord
        {
            public string Id;
            public string ParentId;
            public string Mailbox;
            public string DisplayName;
        }

        internal sealed class ItemRecord
        {
            public string Id;
            public string FolderId;
            public AppointmentValues Values;
        }

        public static readonly object Lock = new object();
        public static readonly Dictionary<string, FolderRecord> Folders = new Dictionary<string, FolderRecord>();
        public static readonly Dictionary<string, ItemRecord> Items = new Dictionary<string, ItemRecord>();
        private static readonly Dictionary<string, string> WellKnownFolders = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public static string NewId() => Convert.ToBase64String(Guid.NewGuid().ToByteArray());

        // The id of a mailbox's well-known folder, made the first time it is asked for.
        public static FolderRecord WellKnownFolder(WellKnownFolderName name, string mailbox)
        {
            var key = name + "/" + mailbox;
            if (!WellKnownFolders.TryGetValue(key, out var id))
            {
                id = NewId();
                WellKnownFolders[key] = id;
                Folders[id] = new FolderRecord { Id = id, Mailbox = mailbox, DisplayName = name.ToString() };
            }
            return Folders[id];
        }

        public static FolderRecord Resolve(ExchangeService service, FolderId folderId)
        {
            if (folderId.FolderName.HasValue)
            {
                var mailbox = folderId.Mailbox?.Address ?? service.ImpersonatedUserId?.Id ?? service.Credentials?.ToString() ?? string.Empty;
                return WellKnownFolder(folderId.FolderName.Value, mailbox);
            }
            if (folderId.UniqueId != null && Folders.TryGetValue(folderId.UniqueId, out var folder)) return folder;
            throw new ServiceResponseException($"The folder '{folderId}' was not found.");
        }
    }
}

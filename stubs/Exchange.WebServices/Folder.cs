// Stand-in for Microsoft.Exchange.WebServices.Data.Folder (EWS Managed API, not served): a folder of the in-memory
// stand-in server.
using System.Linq;
using System.Threading.Tasks;

namespace Microsoft.Exchange.WebServices.Data
{
    /// <summary>
    /// FindFolders turns every direct subfolder into a CalendarFolder and takes only the first
    /// page. Save adds a new record on each call, where EWS refuses a folder that already has an
    /// id.
    /// </summary>
    public class Folder
    {
        public Folder(ExchangeService service) { Service = service; }

        public ExchangeService Service { get; }
        public FolderId Id { get; internal set; }
        public string DisplayName { get; set; }
        internal string Mailbox { get; set; }

        internal static T FromRecord<T>(T folder, ExchangeStore.FolderRecord record) where T : Folder
        {
            folder.Id = new FolderId(record.Id);
            folder.DisplayName = record.DisplayName;
            folder.Mailbox = record.Mailbox;
            return folder;
        }

        /// <summary>The direct subfolders, at most the view's page size of them.</summary>
        public Task<FindFoldersResults> FindFolders(FolderView view)
        {
            lock (ExchangeStore.Lock)
            {
                var children = ExchangeStore.Folders.Values.Where(f => f.ParentId == Id?.UniqueId).ToList();
                var page = children.Take(view.PageSize).Select(f => (Folder)FromRecord(new CalendarFolder(Service), f)).ToList();
                return Task.FromResult(new FindFoldersResults(page, children.Count));
            }
        }

        /// <summary>Creates the folder under the given parent.</summary>
        public Task Save(FolderId parentFolderId)
        {
            lock (ExchangeStore.Lock)
            {
                var parent = ExchangeStore.Resolve(Service, parentFolderId);
                var record = new ExchangeStore.FolderRecord { Id = ExchangeStore.NewId(), ParentId = parent.Id, Mailbox = parent.Mailbox, DisplayName = DisplayName };
                ExchangeStore.Folders[record.Id] = record;
                FromRecord(this, record);
            }
            return Task.CompletedTask;
        }
    }
}

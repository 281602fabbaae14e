// Stand-in for Microsoft.Exchange.WebServices.Data.FindFoldersResults (EWS Managed API, not served).
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Exchange.WebServices.Data
{
    public sealed class FindFoldersResults : IEnumerable<Folder>
    {
        internal FindFoldersResults(List<Folder> folders, int totalCount) { Folders = folders; TotalCount = totalCount; }
        public List<Folder> Folders { get; }
        public int TotalCount { get; }
        public IEnumerator<Folder> GetEnumerator() => Folders.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}

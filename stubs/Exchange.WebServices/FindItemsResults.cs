// Stand-in for Microsoft.Exchange.WebServices.Data.FindItemsResults<T> (EWS Managed API, not served).
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Exchange.WebServices.Data
{
    public sealed class FindItemsResults<T> : IEnumerable<T>
    {
        internal FindItemsResults(List<T> items, int totalCount) { Items = items; TotalCount = totalCount; }
        public List<T> Items { get; }
        public int TotalCount { get; }
        public IEnumerator<T> GetEnumerator() => Items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}

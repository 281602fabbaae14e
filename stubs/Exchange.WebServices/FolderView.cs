// Stand-in for Microsoft.Exchange.WebServices.Data.FolderView (EWS Managed API, not served).
namespace Microsoft.Exchange.WebServices.Data
{
    public class FolderView
    {
        public FolderView(int pageSize) { PageSize = pageSize; }
        public int PageSize { get; set; }
    }
}

// Stand-in for Microsoft.Exchange.WebServices.Data.WellKnownFolderName (EWS Managed API, not served).
namespace Microsoft.Exchange.WebServices.Data
{
    public enum WellKnownFolderName { Calendar, Contacts, Inbox, Tasks }
}

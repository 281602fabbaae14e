// Stand-in for Microsoft.Exchange.WebServices.Data.SendInvitationsMode (EWS Managed API, not served).
namespace Microsoft.Exchange.WebServices.Data
{
    public enum SendInvitationsMode { SendToNone, SendOnlyToAll, SendToAllAndSaveCopy }
}

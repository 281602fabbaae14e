// Stand-in for Microsoft.Exchange.WebServices.Data.SendInvitationsOrCancellationsMode (EWS Managed API, not served).
namespace Microsoft.Exchange.WebServices.Data
{
    public enum SendInvitationsOrCancellationsMode { SendToNone, SendOnlyToAll, SendOnlyToChanged, SendToAllAndSaveCopy, SendToChangedAndSaveCopy }
}

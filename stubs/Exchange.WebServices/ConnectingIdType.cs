// Stand-in for Microsoft.Exchange.WebServices.Data.ConnectingIdType (EWS Managed API, not served).
namespace Microsoft.Exchange.WebServices.Data
{
    public enum ConnectingIdType { PrincipalName, SID, SmtpAddress }
}

// Stand-in for Microsoft.Exchange.WebServices.Data.ConflictResolutionMode (EWS Managed API, not served).
namespace Microsoft.Exchange.WebServices.Data
{
    public enum ConflictResolutionMode { NeverOverwrite, AutoResolve, AlwaysOverwrite }
}

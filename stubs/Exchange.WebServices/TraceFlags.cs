// Stand-in for Microsoft.Exchange.WebServices.Data.TraceFlags (EWS Managed API, not served): what a traced service
// writes; read from configuration by name.
using System;

namespace Microsoft.Exchange.WebServices.Data
{
    [Flags]
    public enum TraceFlags : long
    {
        None = 0, EwsRequest = 1, EwsResponse = 2, EwsResponseHttpHeaders = 4, AutodiscoverRequest = 8, AutodiscoverResponse = 16,
        AutodiscoverResponseHttpHeaders = 32, AutodiscoverConfiguration = 64, DebugMessage = 128, EwsRequestHttpHeaders = 256,
        AutodiscoverRequestHttpHeaders = 512, All = long.MaxValue
    }
}

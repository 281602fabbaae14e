// Stand-in for Microsoft.Exchange.WebServices.Data.ExchangeVersion (EWS Managed API, not served).
namespace Microsoft.Exchange.WebServices.Data
{
    public enum ExchangeVersion { Exchange2007_SP1, Exchange2010, Exchange2010_SP1, Exchange2010_SP2, Exchange2013, Exchange2013_SP1 }
}

// Stand-in for Microsoft.Exchange.WebServices.Data.ServiceResponseException (EWS Managed API, not served): the server
// refused a request.
using System;

namespace Microsoft.Exchange.WebServices.Data
{
    public class ServiceResponseException : Exception
    {
        public ServiceResponseException(string message) : base(message) { }
    }
}

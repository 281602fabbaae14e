/*
 * Reports, as a data contract, a service's version string, a tag and a database identifier,
 * serialized in that member order.
 */
using System.Runtime.Serialization;

namespace Jalbeno.Shared.Contracts
{
    [DataContract]
    public class GetServiceInfoResponse
    {
        [DataMember(Order = 1)]
        public string ServiceVersion { get; set; }

        [DataMember(Order = 2)]
        public string Tag { get; set; }

        [DataMember(Order = 3)]
        public string DatabaseIdentifier { get; set; }
    }
}

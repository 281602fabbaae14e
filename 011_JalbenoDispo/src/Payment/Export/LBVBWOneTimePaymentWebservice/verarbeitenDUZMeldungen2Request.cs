using System.CodeDom.Compiler;
using System.Diagnostics;
using System.ServiceModel;

namespace Jalbeno.Dispo.Payment.Export.LBVBWOneTimePaymentWebservice
{
    [DebuggerStepThrough]
    [GeneratedCode( "System.ServiceModel", "4.0.0.0" )]
    [MessageContract( IsWrapped = false )]
    public class verarbeitenDUZMeldungen2Request
    {
        [MessageBodyMember( Name = "verarbeitenDUZMeldungen2", Namespace = "urn:com-softwareag-entirex-rpc:SYSTEM-Z17UPP2N", Order = 0 )]
        public verarbeitenDUZMeldungen2RequestBody Body;

        public verarbeitenDUZMeldungen2Request() { }

        public verarbeitenDUZMeldungen2Request( verarbeitenDUZMeldungen2RequestBody Body )
        {
            this.Body = Body;
        }
    }
}

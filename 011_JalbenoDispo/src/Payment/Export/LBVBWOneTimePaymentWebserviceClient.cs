/*
 * Sends one cash command position to the DUZ service and returns the service's return code, error
 * text and calculation period. The converter builds the request, and the factory supplies the
 * proxy and the converter.
 */
using Jalbeno.DataClasses.CashCommand;
using Jalbeno.DataClasses.Global;
using Jalbeno.Framework.ServiceProxy;
using Jalbeno.Dispo.Payment.Export.LBVBWOneTimePaymentWebservice;

namespace Jalbeno.Dispo.Payment.Export
{
    public class LBVBWOneTimePaymentWebserviceClient : ILBVBWOneTimePaymentWebserviceClient
    {
        #region Instance variables
        
        private readonly IServiceProxyWrapper<SYSTEMPort> m_serviceProxy;
        private readonly ILBVBWOneTimePaymentConverter    m_converter;

        #endregion

        #region Constructors

        public LBVBWOneTimePaymentWebserviceClient( IServiceProxyWrapper<SYSTEMPort> serviceProxy, ILBVBWOneTimePaymentConverter converter )
        {
            m_serviceProxy = serviceProxy;
            m_converter = converter;
        }

        #endregion

        #region Public methods

        public (decimal ReturnCode, string ReturnErrorText, decimal ReturnDurationCalculationPeriod) Export( string department, string managingDepartment, ICashCommandPosition cashCommandPosition )
        {
            var request = m_converter.ToWebserviceRequest( department, managingDepartment, cashCommandPosition );

            // The call is passed as a lambda to the proxy's Return, and the three Body fields of
            // its result are returned in the order the exporter unpacks them.
            var result = m_serviceProxy.Return( c => c.verarbeitenDUZMeldungen2( request ) );

            var returnCode = result.Body._17UPPOOUTRC;
            var returnErrorText = result.Body._17UPPOOUTRCTEXT;
            var returnDurationCalculationPeriod = result.Body._17UPPOOUTABRMO;
            
            return ( returnCode, returnErrorText, returnDurationCalculationPeriod );
        }

        #endregion
    }
}

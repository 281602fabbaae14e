/*
 * Builds DUZ webservice clients from the export settings. SoapBindingTypeExtensions turns the
 * configured SOAP version and proxy choice into a WCF Binding. The factory pairs that binding with
 * the configured address in a new service proxy and wraps it in a client that shares the factory's
 * converter.
 */
using System.ServiceModel;
using System.ServiceModel.Channels;
using Jalbeno.DataClasses;
using Jalbeno.Framework.ServiceProxy;
using Jalbeno.Dispo.Payment.Export.LBVBWOneTimePaymentWebservice;

namespace Jalbeno.Dispo.Payment.Export
{
    public static class SoapBindingTypeExtensions
    {
        #region Static methods

        /// <summary>
        /// Unknown binding types or proxy usages throw through UnexpectedEnumValueException.Build
        /// instead of falling back to a default.
        /// </summary>
        public static Binding ToBinding( this SoapBindingType bindingType, WebProxyUsage proxyUsage )
        {
            switch ( bindingType )
            {
                case SoapBindingType.Soap11:
                    // SOAP 1.1 uses BasicHttpBinding directly. SystemDefault sets
                    // UseDefaultWebProxy to true, and None sets it to false.
                    var basicHttpBinding = new BasicHttpBinding();
                    switch ( proxyUsage )
                    {
                        case WebProxyUsage.SystemDefault:
                            basicHttpBinding.UseDefaultWebProxy = true;
                            break;
                        case WebProxyUsage.None:
                            basicHttpBinding.UseDefaultWebProxy = false;
                            break;
                        default:
                            throw UnexpectedEnumValueException.Build( proxyUsage );
                    }
                    return basicHttpBinding;

                case SoapBindingType.Soap12:
                    var httpTransportBindingElement = new HttpTransportBindingElement();
                    switch ( proxyUsage )
                    {
                        case WebProxyUsage.SystemDefault:
                            httpTransportBindingElement.UseDefaultWebProxy = true;
                            break;
                        case WebProxyUsage.None:
                            httpTransportBindingElement.UseDefaultWebProxy = false;
                            break;
                        default:
                            throw UnexpectedEnumValueException.Build( proxyUsage );
                    }

                    // SOAP 1.2 needs a CustomBinding: text encoding with Soap12WSAddressing10
                    // first, then the HTTP transport, which WCF requires as the last element.
                    var customBinding = new CustomBinding();
                    customBinding.Elements.Add( new TextMessageEncodingBindingElement { MessageVersion = MessageVersion.Soap12WSAddressing10 } );
                    customBinding.Elements.Add( httpTransportBindingElement );
                    return customBinding;
                
                default:
                    throw UnexpectedEnumValueException.Build( bindingType );
            }
        }

        #endregion
    }

    public class LBVBWOneTimePaymentWebserviceClientFactory : ILBVBWOneTimePaymentWebserviceClientFactory
    {
        #region Instance variables
        
        private readonly ILBVBWOneTimePaymentConverter m_converter;

        #endregion

        #region Constructors
        
        public LBVBWOneTimePaymentWebserviceClientFactory( ILBVBWOneTimePaymentConverter converter )
        {
            m_converter = converter;
        }

        #endregion

        #region Public methods

        public ILBVBWOneTimePaymentWebserviceClient CreateClient( string webserviceAddress, SoapBindingType soapBindingType, WebProxyUsage webProxyUsage )
        {
            // EndpointAddress needs an absolute URI, which ValidateSettings checks before the
            // exporter calls this. Each call creates a new proxy, and the exporter calls this once
            // per Export.
            var endpointAddress = new EndpointAddress( webserviceAddress );
            IServiceProxyWrapper<SYSTEMPort> serviceProxy = ServiceProxyFactory.Create<SYSTEMPort>( soapBindingType.ToBinding( webProxyUsage ), endpointAddress );

            return new LBVBWOneTimePaymentWebserviceClient( serviceProxy, m_converter );
        }

        #endregion
    }
}

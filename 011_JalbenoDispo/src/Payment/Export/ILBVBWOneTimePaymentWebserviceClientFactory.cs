// ReSharper disable once CheckNamespace
namespace Jalbeno.Dispo.Payment.Export
{
	/// <summary>
	/// The address, SOAP version and proxy choice are all fixed when the client is created.
	/// </summary>
	public interface ILBVBWOneTimePaymentWebserviceClientFactory
	{
		/// <summary>
		/// <para>
		/// Creates an <see cref="ILBVBWOneTimePaymentWebserviceClient"/> instance that
		/// </para>
		/// <para>
		/// is configured to use the provided <paramref name="webserviceAddress"/> (URL), an
		/// </para>
		/// <para>
		/// uses the provided <paramref name="soapBindingType"/> and the
		/// </para>
		/// <para>
		/// provided <paramref name="webProxyUsage"/>.
		/// </para>
		/// </summary>
		/// <param name="soapBindingType">The binding type that should be used for the soap</param>
		/// <param name="webProxyUsage">Whether to use the system default web proxy or no web proxy at all</param>
		ILBVBWOneTimePaymentWebserviceClient CreateClient(string webserviceAddress, SoapBindingType soapBindingType, WebProxyUsage webProxyUsage);
	}
}

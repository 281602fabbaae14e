namespace Jalbeno.Dispo.Payment.Export.LBVBWOneTimePaymentWebservice
{
	using System.CodeDom.Compiler;
	using System.ServiceModel;

	[GeneratedCode("System.ServiceModel", "4.0.0.0")]
	[ServiceContract(Namespace = "http://namespace.softwareag.com/entirex/xml/mapping", ConfigurationName = "Jalbeno.Dispo.Payment.Export.LBVOneTimePaymentWebservice.SYSTEMPort")]
	public interface SYSTEMPort
    {
		[OperationContract(Action = "verarbeitenDUZMeldungen2")]
		verarbeitenDUZMeldungen2Response verarbeitenDUZMeldungen2(verarbeitenDUZMeldungen2Request request);
	}
}

// ReSharper disable once CheckNamespace
namespace Jalbeno.Dispo.Payment.Export
{
	using DataClasses.CashCommand;

	using LBVBWOneTimePaymentWebservice;

	/// <summary>
	/// Builds one webservice request per cash command position.
	/// </summary>
	public interface ILBVBWOneTimePaymentConverter
	{
		/// <summary>
		/// Converts the values in the provided <paramref name="cashCommandPosition"/> to an object that can be used for the webservice request
		/// </summary>
		/// <param name="department">The department of the webservice connection</param>
		/// <param name="managingDepartment">The managing department if the order list</param>
		/// <param name="cashCommandPosition">The cash command position in erms</param>
		verarbeitenDUZMeldungen2Request ToWebserviceRequest(string department, string managingDepartment, ICashCommandPosition cashCommandPosition);
	}
}

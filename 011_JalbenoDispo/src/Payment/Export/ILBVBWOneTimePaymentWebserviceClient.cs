// ReSharper disable once CheckNamespace
namespace Jalbeno.Dispo.Payment.Export
{
	using DataClasses.CashCommand;

	/// <summary>
	/// The returned tuple gives the account code, designation and pay sum the service reports back.
	/// </summary>
	public interface ILBVBWOneTimePaymentWebserviceClient
	{
		/// <summary>
		/// Exports a <paramref name="cashCommandPosition"/> to the provided webservice.
		/// </summary>
		/// <param name="department">The <paramref name="department"/></param>
		/// <param name="managingDepartment">The managing department</param>
		/// <param name="cashCommandPosition">The cash command position</param>
		(decimal ReturnCode, string ReturnErrorText, decimal ReturnDurationCalculationPeriod) Export(string department, string managingDepartment, ICashCommandPosition cashCommandPosition);
	}
}

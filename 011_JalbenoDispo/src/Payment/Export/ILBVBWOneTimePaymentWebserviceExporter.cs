// ReSharper disable once CheckNamespace
namespace Jalbeno.Dispo.Payment.Export
{
	using System.Collections.Generic;

	using Framework;

	using DataClasses.CashCommand;

	/// <summary>
	/// Analyses a collection of cash commands and exports them for one time payments with a lbv bw webservice
	/// </summary>
	public interface ILBVBWOneTimePaymentWebserviceExporter
	{
		/// <summary>
		/// Exports the provided collection of cash commands for one time payments with a lbv bw webservie
		/// </summary>
		/// <param name="settings">The webservice export settings</param>
		/// <param name="cashCommands">The collection of cash commands</param>
		OperationResult<string> Export(LBVBWOneTimePaymentWebserviceExportSettings settings, IEnumerable<ts_DataCashCommand> cashCommands);
	}
}

/*
 * Describes one contract export as settable properties: name, target path, status ids, a settings
 * string, an explicit or offset-based period, and how already exported contracts are handled.
 */
using System;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.Contract.Export {
	public interface IContractExportDefinition {
	 	string Name { get; set; }
		string ContractExportId { get; set; }
		string ExportPath { get; set; }
		/// <summary>
		/// StatusId is a string, while NewStatusId is an int.
		/// </summary>
		string StatusId { get; set; }
		int NewStatusId { get; set; }
		string Settings { get; set; }

		DateTime? PeriodStart { get; set; }
		DateTime? PeriodEnd { get; set; }

		int ImplicitPeriodStartDateOffset { get; set; }
		int ImplicitPeriodEndDateOffset { get; set; }
		
		bool UseImplicitPeriod { get; set; }
		bool ChangeStatusAfterExport { get; set; }

		AlreadyExportedContractsInExport AlreadyExportedContractsInExport { get; set; }

		ExportPeriodEvaluationType ExportPeriodEvaluationType { get; set; }
	}
}

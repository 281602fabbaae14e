/*
 * Bundles the inputs for creating cash commands into one object, together with an optional
 * background worker that ReportProgress passes progress updates to.
 */
using Jalbeno.Framework.Annotations;
using Jalbeno.Core.Forms.Plan;
using Jalbeno.Core.Interfaces;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Jalbeno.Dispo.Payment
{
	/// <summary>
	/// Marks the class and all its members as used implicitly, so code analysis does not flag its
	/// setters or members as unused.
	/// </summary>
	[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
	public class CashCommandCreationParameter
	{
		public BackgroundWorker BackgroundWorker { get; set; }
		public ReportPeriod Period { get; set; }
		public CreateCashCommandMergeOption MergeOption { get; set; }
		public DateTime PayDate { get; set; }
		[CanBeNull]
		public IList<IRoleBonusFee> Data { get; set; }
		[NotNull]
		public ts_DataOwnerGroup OwnerGroup { get; set; }
		public IEnumerable<ts_DataContractType.ts_ContractTypesCategory> ContractTypeTypes { get; set; }
		public bool AllowCashCommandsPerAllocationGroup { get; set; }
		[CanBeNull]
		public ts_DataWageType DefaultWageType { get; set; }
		public void ReportProgress(int percent, string text)
		{
			// Returns without reporting when no worker is set or the worker has
			// WorkerReportsProgress off, because BackgroundWorker.ReportProgress throws in that
			// case.
			if (this.BackgroundWorker == null || !this.BackgroundWorker.WorkerReportsProgress) { return; }
			this.BackgroundWorker.ReportProgress(percent, text);
		}
	}
}

/*
 * Settings of a performance point report: a name, filters on stages, activity types, genres, main
 * genres, contract types, wage type, allocation group and budget item, plus a cash value and
 * remarks. PerformancePointReportProfileSerializableData carries the same field names, with
 * integer arrays and nullable integers in place of these objects.
 */
using System;
using System.Collections.Generic;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;
using Jalbeno.DataClasses.Budget;
using Jalbeno.DataClasses;

namespace Jalbeno.Dispo.PerformancePoints
{
	public class PerformancePointReportProfile
	{
		public String Name { get; set; }

		public IList<ts_DataLocation> Stages { get; set; }
		[CanBeNull] public IList<ts_DataActivityType> ActivityTypes { get; set; }
		[CanBeNull] public IList<ts_DataGenre> Genres { get; set; }
		[CanBeNull] public IList<ts_DataMainGenre> MainGenres { get; set; }

		[CanBeNull] public IList<ts_DataContractType> ContractTypes { get; set; }
		[CanBeNull] public ts_DataWageType SalaryType { get; set; }

		[CanBeNull] public ts_DataAllocationGroup AllocationGroup { get; set; }
		[CanBeNull] public ts_DataBudgetItem BudgetItem { get; set; }

		public Double CashValue { get; set; }
		
		public String Remarks { get; set; }
	}
}

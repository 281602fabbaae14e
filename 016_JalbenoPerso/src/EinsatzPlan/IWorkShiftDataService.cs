/*
 * Collects work shift data per person for the given departments and period, with an optional user
 * context and a flag about persons without entries. The result is marked as never null.
 */
using System.Collections.Generic;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Guard;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Perso.EinsatzPlan
{
	public interface IWorkShiftDataService
	{
		[NotNull]
		Dictionary<ts_DataPerson, List<Core.FieldConverter.WorkShiftData>> GetWorkShiftData(IEnumerable<ts_DataDepartment> departments, Zeitraum period, ts_DataUser? userContext, bool includePersonsWithoutEntries);
	}
}

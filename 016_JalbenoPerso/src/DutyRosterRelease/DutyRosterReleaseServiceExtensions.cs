/*
 * Shorter overload that sets a department's roster period status and passes null for the status
 * list.
 */
using System.Collections.Generic;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Perso.DutyRosterRelease;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Perso.DutyRosterRelease
{
	public static class DutyRosterReleaseServiceExtensions
	{
		public static OperationResult SetPeriodStatus(
			[NotNull] this IDutyRosterReleaseService service,
			ts_DataDepartment department, Zeitraum period,
			ts_DataDutyRosterPeriodStatus status)
		{
			// The cast tells the compiler which overload the null argument is meant for.
			return service.SetPeriodStatus(department, period, status, (IList<ts_DataDutyRosterPeriodStatus>)null);
		}
	}
}

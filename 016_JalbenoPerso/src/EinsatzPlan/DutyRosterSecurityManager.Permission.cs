using System;
using System.Linq;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Perso.DutyRosterRelease;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Perso.EinsatzPlan
{
    public partial class DutyRosterSecurityManager
    {
        /// <summary>
        /// The user's right on the department's roster of the day: the department right, lowered to read-only while
        /// the month is closed, the roster period's status is read-only or the roster type locks the plan.
        /// </summary>
        public GroupRight GetPermission(DateTime day, [NotNull] ts_DataDepartment department)
        {
            var right = GetDepartmentPermission(day, department);
            if (right > GroupRight.ReadOnly && (IsDepartmentWriteLockedByMonthClose(day, department) || IsDepartmentWriteLockedByStatus(day, department)
                                                || IsDepartmentWriteLockedBySollplanPermission(department)))
                return GroupRight.ReadOnly;
            return right;
        }

        /// <summary>
        /// The user's right on the contract's roster day: the best right over the departments the contract works in
        /// that day (or on the user's own contract); locks of those departments lower a write right to read-only,
        /// except where the user may still write the own plan of a closed month. No right when the contract has no
        /// main work area that day.
        /// </summary>
        public GroupRight GetPermission(DateTime day, [NotNull] ts_DataContract contract)
        {
            if (!CheckAndGetContractsByDate(day, contract, out var mainContract, out var allContracts))
                return GroupRight.NoRight;
            var right = GetDepartmentPermission(day, contract, allContracts);
            if (right <= GroupRight.ReadOnly)
                return right;
            var departments = allContracts.Select(n => n.WorkArea.Department).Distinct().ToList();
            if (departments.Any(IsDepartmentWriteLockedBySollplanPermission) || IsDepartmentWriteLockedByStatus(day, departments))
                return GroupRight.ReadOnly;
            if (IsDepartmentWriteLockedByMonthClose(day, mainContract.WorkArea.Department) && GetPermissionByOwnContract(day, contract) != GroupRight.FULL_ACCESS)
                return GroupRight.ReadOnly;
            return right;
        }

        /// <summary>The status of the department's roster period holding the day; null when no period holds it.</summary>
        [CanBeNull]
        private ts_DataDutyRosterPeriodStatus GetDutyRosterPeriodStatus(DateTime day, [NotNull] ts_DataDepartment department)
        {
            if (!m_dutyRosterPeriodsLookup.TryGetValue(department, out var periods))
                m_dutyRosterPeriodsLookup[department] = periods = LoadDutyRosterPeriods(department, m_period);
            return periods.TryGetValue(new Zeitraum(day.Date, day.Date.AddDays(1).AddTicks(-1)), out var period) ? period.Status : null;
        }
    }
}

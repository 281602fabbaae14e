/*
 * Decides which roster rights a user has for a given day, department or contract, within a period
 * and roster type fixed at construction; a missing roster type defaults to the work plan. A
 * department's right comes from the user's group right. It is withheld for older days, or for
 * unreleased periods, in departments where the user is restricted. A contract's right is the
 * highest right over the departments it is active in on that day, raised by the person's own-data
 * rights when it is not already full access. Locks by period status, by month close and by the
 * editability of the roster type are separate checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Perso.DutyRosterRelease;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Perso.EinsatzPlan
{
    public partial class DutyRosterSecurityManager
    {
        private readonly Zeitraum m_period;
        private readonly ts_DataUser m_userContext;
        private readonly ts_DataRosterType m_dataRosterType;
        /// <summary>
        /// Holds per-department tables of roster periods, in the shape that LoadDutyRosterPeriods
        /// returns; it starts with capacity for two departments.
        /// </summary>
        private readonly Dictionary<ts_DataDepartment, Dictionary<Zeitraum, ts_DataDutyRosterPeriod>> m_dutyRosterPeriodsLookup = new Dictionary<ts_DataDepartment, Dictionary<Zeitraum, ts_DataDutyRosterPeriod>>(2);

        public DutyRosterSecurityManager(Zeitraum period, ts_DataUser user, ts_DataRosterType rosterType=null)
        {
            m_period = period;
            m_userContext = user;
            // A null rosterType falls back to the work plan type.
            m_dataRosterType = rosterType == null ? ts_DataRosterType_C.GetArbeitsplan() : rosterType;
        }

        /// <summary>
        /// The user context, or the globally logged-in user when there is none.
        /// </summary>
        private ts_DataUser User => m_userContext ?? ts_evt.Security.User;

        [NotNull]
        public static Dictionary<Zeitraum, ts_DataDutyRosterPeriod> LoadDutyRosterPeriods([NotNull] ts_DataDepartment department, Zeitraum period)
        {
            // Two keys count as equal when their periods overlap without margins.
            var zeitRaumComparer = new DynamicEqualityComparer<Zeitraum>((p1, p2) => p1.OverlapsWith(p2, PeriodComparisonType.WithoutMargins));
            return new ts_DataDutyRosterPeriod_C(ts_evt.aktConnection, new[] { department }, period, false).ToDictionary(n => n.Period, zeitRaumComparer);
        }

        private bool IsDepartmentWriteLockedByStatus(DateTime day, [NotNull] ts_DataDepartment department)
        {
            // A day for which no period status is found is not locked.
            var currentDutyRosterPeriod = GetDutyRosterPeriodStatus(day, department);
            if (currentDutyRosterPeriod != null &&
                currentDutyRosterPeriod.IsReadonlyStatus)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns false with both outputs null when the contract does not cover the day. Otherwise
        /// allContracts lists the department assignments active that day, and a result of false
        /// with that list still set means none of them is the main work area.
        /// </summary>
        private bool CheckAndGetContractsByDate(DateTime day, [NotNull] ts_DataContract contract, out ts_DataContractDepartment mainContract, out List<ts_DataContractDepartment> allContracts)
        {
            if (!contract.Period.ContainsDate(day, false))
            {
                mainContract = null;
                allContracts = null;
                return false;
            }
            allContracts = contract.ContracralviVia.Where(n => n.WorkAreaPeriod.ContainsDate(day, false)).ToList();
            mainContract = allContracts.FirstOrDefault(n => n.IsMainWorkArea);
            if (mainContract == null)
            {
                return false;
            }

            return true;
        }

        private GroupRight GetDepartmentPermission(DateTime day, ts_DataContract contract, List<ts_DataContractDepartment> allContracts)
        {
            // allContracts must not be empty, because Max over an empty sequence throws. If the
            // departments give only read access and the own-contract check grants full access,
            // Math.Max keeps the larger numeric value.
            var res = allContracts.Max(n => GetDepartmentPermission(day, n.WorkArea.Department));

            if (res != GroupRight.FULL_ACCESS)
            {
                res = (GroupRight)Math.Max(res.GetVal(), GetPermissionByOwnContract(day, contract).GetVal());
            }

            return res;
        }

        /// <summary>
        /// Gibt die Schreibberechtigung für die Personaldaten auf Basis des übergebenen Vertrages an
        /// </summary>
        public GroupRight GetPermissionByOwnContract(DateTime day, [NotNull] ts_DataContract contract)
        {
            // Own-contract rights apply only to the user's own person; for anyone else the result
            // is (GroupRight)(-1), which this class returns wherever no right applies.
            var isDataOfCurrentUserPerson = User.PersonId == contract.PersonId;
            if (!isDataOfCurrentUserPerson)
            {
                return (GroupRight)(-1);
            }

            if (contract.CanCurrentUserWriteOwnRegularData(m_userContext))
            {
                // regel persönliche Schreibrechte
                return GroupRight.FULL_ACCESS;
            }

            var hasUserWriteOwnRights = contract.CanCurrentUserWriteOwnData(m_userContext);
            // Without a department assignment on that day, there is no period status to test for a
            // month close.
            var department = contract.GetContractDepartment(Date.FromDateTime(day));
            if (department == null)
            {
                return (GroupRight)(-1);
            }
            // A day with no period status counts as not closed. Regular write rights are checked
            // first, then own write rights on a closed month, then the read cases.
            var isLockedByMonthClose = GetDutyRosterPeriodStatus(day, department.WorkArea.Department)?.IsClosedStatus ?? false;
            if (isLockedByMonthClose && hasUserWriteOwnRights)
            {
                // Monat geschlossen, darf aber eigenen Plan schreiben
                return GroupRight.FULL_ACCESS;
            }

            var hasUserReadOwnRights = contract.CanCurrentUserReadOwnData(m_userContext);
            if (contract.CanCurrentUserReadOwnRegularData(m_userContext) || (isLockedByMonthClose && hasUserReadOwnRights))
            {
                return GroupRight.READONLY_ACCESS;
            }
            return (GroupRight)(-1);
        }

        private bool IsDepartmentWriteLockedBySollplanPermission(ts_DataDepartment department)
        {
            // sobald ein Sollplan kommt sperrt dieser den Dienstplan zum schreiben
            // gibt es keinen sollplan, ist das recht relevant
            if (m_dataRosterType == null || !m_dataRosterType.IsEditable)
            {
                // When the roster type is missing or not editable, the department stays writable
                // only if the user may edit locked shift plans there and the type's category is
                // ES. An editable type never locks.
                if (!User.CanEditLockedShiftDayPlan(department) || m_dataRosterType?.DutyRosterTypeCategory != ts_DataRosterType_C.eNamedArt.ES)
                {
                    return true;
                }
            }

            return false;
        }

        private bool IsDepartmentWriteLockedByMonthClose(DateTime day, ts_DataDepartment department)
        {
            // Only the date part of day is compared, so the closing day itself is locked.
            return day.Date <= department.MonthClosedUntil;
        }

        private bool IsDepartmentWriteLockedByStatus(DateTime day, IEnumerable<ts_DataDepartment> departments)
        {
            // The result is locked as soon as any one department is locked; an empty sequence is
            // not locked.
            foreach (var depa in departments)
            {
                if (IsDepartmentWriteLockedByStatus(day, depa))
                {
                    return true;
                }
            }

            return false;
        }

        private GroupRight GetDepartmentPermission(DateTime day, ts_DataDepartment department)
        {
            var user = User;
            // Days before the Monday that GetLastWeekday yields for today give no right to users
            // who are barred from past rosters in this department.
            if (user.DepartmentWithoutReadPastRosterRights.Contains(department) &&
                day < DateTime.Today.GetLastWeekday(DayOfWeek.Monday))
            {
                // Leserecht nur letzte Woche analog Sollplan
                return (GroupRight)(-1);
            }

            if (user.DepartmentWithoutReleasedRosterRights.Contains(department))
            {
                // In departments where the user may only see released rosters, a day with no
                // period, or with an unreleased one, gives no right.
                var worked = GetDutyRosterPeriodStatus(day, department);
                if (worked == null || !worked.IsReleasedStatus)
                {
                    return (GroupRight)(-1);
                }
            }

            // Otherwise the user's group right on the department's owner group, for the duty
            // roster area, decides.
            return user.RightInGroup(department.OwnerGroup, ts_DataPermission.ts_PermissionArea.ts_Tf_DutyRoster);
        }
    }
}

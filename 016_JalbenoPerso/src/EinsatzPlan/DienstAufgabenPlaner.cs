/*
 * Plans the tasks of one person's duty day. It picks activity jobs whose periods fit the day's
 * shift periods and narrows them to those that suit the person's contract. It then records one
 * cast per chosen job, or a job-less cast under a misc role, and adds each one to Duty. Each cast
 * added or removed is saved or deleted, and EntryChanged is raised with Duty. m_activityWithJobs
 * is the pool of candidate jobs, and m_shiftPeriods maps time to a shift. Casts that overlap none
 * of the day's periods count as orphaned and can be removed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;
using Jalbeno.Perso.Properties;

namespace Jalbeno.Perso.EinsatzPlan
{
    public partial class DienstAufgabenPlaner
    {
        /// <summary>
        /// The pool of candidate jobs, grouped by activity, which GetAvailableDuties and
        /// GetJobsByActivity search.
        /// </summary>
        private readonly IList<ActivityWithJobs> m_activityWithJobs;
        /// <summary>
        /// Pairs each shift period with its shift; GetShift searches these pairs in list order, so
        /// the first match wins.
        /// </summary>
        private readonly List<(Zeitraum, ts_Schicht)> m_shiftPeriods;

        public DutyDay Duty { get; }

        /// <summary>
        /// Raised after every cast added by AddTechnicalCast or removed by RemoveDuty, carrying
        /// Duty.
        /// </summary>
        public event EventHandler<DienstplanEventArgs> EntryChanged;

        protected virtual void OnEntryChanged(DutyDay entry)
        {
            EntryChanged?.Invoke(this, new DienstplanEventArgs(entry));
        }

        public IEnumerable<ActivityJob> GetAvailableDuties(bool containsDutyTime)
        {
            // Keeps jobs where both the activity and the job itself overlap some shift period. It
            // drops jobs whose existing technical job is already referenced by a cast in
            // Duty.CostUnitWorkingTime; jobs with no existing job always pass this test.
            var bestFit =
                m_activityWithJobs.Where(n => m_shiftPeriods.Any(sp => sp.Item1.OverlapsWith(n.Activity.Period)))
                    .SelectMany(n => n.Jobs)
                    .Where(n => m_shiftPeriods.Any(sp => sp.Item1.OverlapsWith(n.Period)))
                        .Where(n => Duty.CostUnitWorkingTime.OfType<ts_DataCast>().All(n2 => n.ExistingJob == null || n.ExistingJob.TechnicalJobId != n2.ActivityJobId));

            if (containsDutyTime)
            {
                // Stricter than overlap: the job's period must lie wholly inside a single shift
                // period.
                return bestFit.Where(n => m_shiftPeriods.Any(sp => sp.Item1.ContainsPeriod(n.Period)));
            }

            return bestFit;
        }

        public IList<ActivityJob> GetJobsByActivity(ts_DataActivity activity)
        {
            return m_activityWithJobs.Where(n => n.Activity == activity)
                .SelectMany(n => n.Jobs).ToList();
        }

        public string AddActivity(ts_Schicht shift, ts_DataContractDepartment contract,
            ts_DataActivity activity, [CanBeNull] ts_DataRoleType roleType, [CanBeNull] ts_DataRole role,
            [CanBeNull] ts_DataTechnicalJob technicalJob)
        {
            var activityJobList = GetJobsByActivity(activity);
            // We set the shift that our shift entries dictate for us.
            var shiftsForTimeRange = Duty.GetWorkShifts().Where(ws =>
            {
                if (ws.IsWorkingTime)
                {
                    if (ws.Period.HasValue)
                    {
                        return ws.Period.Value.OverlapsWith(activity.Period);
                    }
                }

                return false;
            }).Select(ws => ws.Shift).ToList();
            // If some working shift overlaps the activity and the given shift is not among them,
            // the first overlapping shift replaces it; if none overlap, the given shift is kept.
            if (shiftsForTimeRange.Count > 0)
            {
                if (!shiftsForTimeRange.Contains(shift))
                {
                    shift = shiftsForTimeRange[0];
                }
            }

            IList<ActivityJob> bestFit;

            // With a role type given, at most one job is taken: a match on the technical job
            // first, else on the role when its id is nonzero, else on the role type. The
            // contract-based search is not used here.
            if (roleType != null)
            {
                ActivityJob specificFit;
                if (technicalJob != null)
                {
                    specificFit = activityJobList.FirstOrDefault(n => n.ExistingJob == technicalJob);
                }
                else if (role != null && role.RoleId != 0)
                {
                    specificFit = activityJobList.FirstOrDefault(n => n.JobRole == role);
                }
                else
                {
                    specificFit = activityJobList.FirstOrDefault(n => n.RoleType == roleType);
                }

                if (specificFit != null)
                {
                    bestFit = new List<ActivityJob> { specificFit };
                }
                else
                {
                    bestFit = new List<ActivityJob>(0);
                }
            }
            else
            {
                bestFit = GetBestMatchingActivityJob(activityJobList, Duty, contract);
            }

            var storeRes = string.Empty;
            // No job matched, so a single cast without a job is added under the misc role.
            if (bestFit.Count == 0)
            {
                storeRes = AddTechnicalCast(activity, shift, null);
            }
            else
            {
                foreach (var n in bestFit)
                {
                    {
                        // Collects the message text returned by each AddTechnicalCast call, one
                        // line per job.
                        storeRes = storeRes.AddLine(AddTechnicalCast(activity, shift, n));
                    }
                }
            }

            return storeRes;
        }

        public static IList<ActivityJob> GetBestMatchingActivityJob(IEnumerable<ActivityJob> jobs, DutyDay entry,
            ts_DataContractDepartment contractPerso)
        {
            // A job matches if its role type equals the contract's primary role type. It also
            // matches if the person has a basic cast on the job's role for this date, but only
            // when the contract has no primary role type. Example: with primary role type 5, only
            // jobs of role type 5 match.
            var bestFit = jobs.Where(n =>
                n.JobRole.BasicCast.Any(bc =>
                    bc.Period.ContainsDate(entry.Date2) && bc.PersonId == entry.Contract.PersonId &&
                    contractPerso.PrimaryRoleTypeId == null) ||
                n.RoleType.RoleTypeId == contractPerso.PrimaryRoleTypeId).ToList();

            if (bestFit.Count > 0) return bestFit;
            // Even if the person is QV and has called in sick - do not assign the other QV to his tasks
            if (contractPerso.PrimaryRoleTypeId != null) return Array.Empty<ActivityJob>();

            bestFit = jobs.Where(n => n.JobRole.RoleType.WorkAreas.Any(n2 => n2.WorkAreaId == contractPerso.WorkAreaId))
                .ToList();
            return bestFit;
        }

        public bool PlanBestMatchingDuties()
        {
            // Only jobs lying wholly inside a shift and not on locked roles are considered; the
            // result reports whether any were planned.
            var bestFit = GetBestMatchingActivityJob(GetAvailableDuties(true).Where(n => !n.JobRole.IsLocked), Duty,
                Duty.ContractDepartment);
            PlanDuties(bestFit);
            return bestFit.Count > 0;
        }

        public static bool CheckPermissionErrors(ts_DataOwnerGroup owner, out string msg)
        {
            // Fails with a formatted message when the user's Dispo right in the group is View or
            // lower.
            if (ts_evt.Security.User.SQLRightInGroup(owner, ts_DataPermission.ts_PermissionArea.Dispo) <=
                ts_DataPermission.ts_PermissionRight.View)
            {
                msg = string.Format(Resources.PlanDuties_PermissionCheckMessage,
                    ts_DataPermission.ts_PermissionArea.Dispo.ConvertToString(), owner.Name);
                return false;
            }

            msg = null;
            return true;
        }

        private string AddTechnicalCast(ts_DataActivity activity, ts_Schicht shift,
            [CanBeNull] ActivityJob activityJob)
        {
            // technicalJob is null when no activityJob is given, which selects the misc-role path
            // below.
            var technicalJob = activityJob?.GetOrCreate();
            var dataNew = ts_evt.DataCache.GetDataNew<ts_DataCast_C, ts_DataCast>();

            dataNew.Activity = activity;
            dataNew.Person = Duty.Contract.Person;
            dataNew.Contract = Duty.Contract;

            if (technicalJob == null)
            {
                // A permission failure returns the message before the cast is added to Duty or
                // saved.
                if (!CheckPermissionErrors(Duty.ContractDepartment.WorkArea.Department.OwnerGroup, out var msg))
                    return msg;

                dataNew.Role =
                    ts_DataRole_C.GetOrCreateMiscRole(activity.Production,
                        Duty.ContractDepartment.WorkArea.Department.OwnerGroup);
            }
            else
            {
                if (!CheckPermissionErrors(technicalJob.Role.OwnerGroup, out var msg))
                    return msg;

                dataNew.Role = technicalJob.Role;
                dataNew.ActivityJob = technicalJob;
                dataNew.Start = activityJob.Start;
                dataNew.End = activityJob.End;
                // The cast is registered on the technical job as well as, further down, on Duty.
                technicalJob.Cast.Add(dataNew);
            }

            // Recording the cast on the ActivityJob lets RemoveDuty find and detach it later.
            if (activityJob != null)
            {
                if (activityJob.TechnicalCast == null)
                {
                    activityJob.TechnicalCast = new List<ts_DataCast> { dataNew };
                }
                else
                {
                    activityJob.TechnicalCast.Add(dataNew);
                }
            }

            // If the shift has no period yet, the roster entry is created and the shift takes the
            // cast's period. Duty is saved before the cast is added.
            if (!Duty.GetWorkShift(shift).Period.HasValue)
            {
                // Somehow DataBinding sets only the period and not the DutyDay.
                // => Call CreateDutyRosterEntry for safety, in any case
                Duty.CreateDutyRosterEntry();
                Duty.GetWorkShift(shift).Period = new Zeitraum(dataNew.Period);
                Duty.Save();
            }

            Duty.Cast.Add(dataNew);
            dataNew.Save();

            OnEntryChanged(Duty);
            // Null signals success to AddTechnicalCast's callers.
            return null;
        }

        public void PlanDuty(ActivityJob activityJob)
        {
            AddTechnicalCast(activityJob.Activity, GetShift(activityJob.Period), activityJob);
        }

        private ts_Schicht GetShift(Zeitraum period)
        {
            // Prefers a shift period that contains the job, then one that merely overlaps it, and
            // falls back to ts_Tag when neither exists.
            var shiftPeriod = m_shiftPeriods.FirstOrDefault(n => n.Item1.ContainsPeriod(period));
            if (shiftPeriod == default((Zeitraum, ts_Schicht)))
            {
                shiftPeriod = m_shiftPeriods.FirstOrDefault(n => n.Item1.OverlapsWith(period));
            }

            if (shiftPeriod == default((Zeitraum, ts_Schicht)))
            {
                return ts_Schicht.ts_Tag;
            }

            return shiftPeriod.Item2;
        }

        public void PlanDuties(IEnumerable<ActivityJob> duties)
        {
            duties.ForEach(PlanDuty);
        }

        public IEnumerable<ts_DataCast> GetOrphanedCast()
        {
            var cast = GetCast();
            // ToList builds the result before RemoveOrphanedDuties starts removing entries from
            // Duty.Cast.
            return cast.Where(n => !IsInTimeRange(n)).ToList();
        }

        private bool IsInTimeRange(ts_DataCast ac)
        {
            return Duty.GetPeriods().Any(n => n.OverlapsWith(ac.Period));
        }

        public IEnumerable<ts_DataCast> GetCast()
        {
            return Duty.Cast;
        }

        public void RemoveOrphanedDuties()
        {
            GetOrphanedCast().ForEach(RemoveDuty);
        }

        public void RemoveDuty(ts_DataCast cast)
        {
            // If deleting fails, nothing else changes and no event is raised.
            if (!cast.Delete())
                return;
            Duty.Cast.Remove(cast);

            if (cast.Activity != null)
            {
                // Also detaches the cast from every job of its activity that lists it in
                // TechnicalCast.
                foreach (var n in GetJobsByActivity(cast.Activity).Where(n =>
                             cast.ActivityJob != null && n.ExistingJob == cast.ActivityJob &&
                             n.TechnicalCast != null && n.TechnicalCast.Contains(cast)))
                {
                    n.TechnicalCast.Remove(cast);
                }
            }

            OnEntryChanged(Duty);
        }
    }
}

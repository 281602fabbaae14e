/*
 * Builds, for one role, a list of checks over the records that refer to it; each check bundles
 * records with messages, and several carry a delete action. GetRelatedDataChecks loads role
 * contracts, casts with their cash command positions and contract dates, technical jobs and basic
 * casts through ts_evt.aktConnection, hands each set to a builder, and keeps only the checks that
 * come back non-null. Casts tied to cash command positions or contract dates stay in their own
 * checks; the rest are split by date and activity category into kept and deletable casts. Builders
 * return null when they have nothing to report.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.CashCommand;
using Jalbeno.DataClasses.Connection;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Dispo.Properties;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Extensions;
using Resources = Jalbeno.DataClasses.Properties.Resources;

namespace Jalbeno.Dispo
{
    [UsedImplicitly]
    public class RoleManager : Core.Interfaces.IRoleManager
    {
        private readonly IMessageService m_messageService;

        public RoleManager(IMessageService messageService)
        {
            m_messageService = messageService;
        }

        /// <summary>
        /// relatedData pairs a resource name with an expected record count; each builder looks up
        /// its own entry by name, and a missing entry or a count of 0 turns off the role contract,
        /// contract date and task checks. The order of the adds below is the order of checks in the
        /// returned list.
        /// </summary>
        public IEnumerable<ICheckObjects> GetRelatedDataChecks(ts_DataRole role, IList<Tuple<string, int>> relatedData)
        {
            var checks = new List<ICheckObjects>();
            var rolecheck = GetContractRoleCheck(role, relatedData);
            if (rolecheck != null)
            {
                checks.Add(rolecheck);
            }

            // Loads every cast of the role, including covers, canceled casts and casts of canceled
            // activities, so that no cast is left out of the split below.
            var allCasts = new ts_DataCast_C(ts_evt.aktConnection, new CastFilter { Role = role, WithCanceledActivities = true, WithCover = true, WithCanceledCast = true, Variants = null });
            // The dictionary keys are the casts that have at least one cash command position;
            // casts without any do not appear.
            var commandPositions = new ts_DataCashCommandPos_Cast_C(ts_evt.aktConnection, allCasts).GroupBy(cpc => cpc.Cast).ToDictionary(cpc => cpc.Key, cpc => cpc);

            var cashCommandPosCastCheck = GetCommandPositionsCastCheck(commandPositions);
            if (cashCommandPosCastCheck != null)
            {
                checks.Add(cashCommandPosCastCheck);
            }

            var contractDatesCheck = GetContractDatesCheck(allCasts, relatedData);
            if (contractDatesCheck != null)
            {
                checks.Add(contractDatesCheck);
            }

            // Casts already listed in the cash command or contract date check are removed here, so
            // none of them reaches the kept or deletable cast checks.
            var deleatableCast = allCasts.Where(c =>
                (cashCommandPosCastCheck == null || !cashCommandPosCastCheck.Data.Contains(c)) &&
                (contractDatesCheck == null || !contractDatesCheck.Data.Contains(c))
            ).ToList();

            // Of the remaining casts, those whose activity lies before today and whose activity
            // category is ordered before Rehearsal are kept; for such a category a cast yesterday
            // stays here, while one tomorrow becomes deletable.
            var undeleatableCast = deleatableCast.Where(c => c.Activity.Date < DateTime.Today && c.Activity.ActivityType.Category < ActivityTypeCategory.Rehearsal).ToList();
            var undeleatableCastCheck = GetUndeleatableCastsChecks(undeleatableCast);

            if (undeleatableCastCheck != null)
            {
                checks.Add(undeleatableCastCheck);
            }

            // undeleatableCast is a subset of deleatableCast, so differing counts mean at least
            // one cast is left to delete, and Except yields exactly those.
            if (deleatableCast.Count != undeleatableCast.Count)
            {
                var deletableCast = deleatableCast.Except(undeleatableCast).ToList();

                var deletableCastCheck = GetDeletableCastCheck(deletableCast);
                if (deletableCastCheck != null)
                {
                    checks.Add(deletableCastCheck);
                }
            }

            // Technical jobs and basic casts are loaded whatever relatedData holds; only the task
            // check consults it.
            var tasks = new ts_DataTechnicalJob_C(ts_evt.aktConnection, role);
            var checkTasks = GetTasksCheck(tasks, relatedData);
            if (checkTasks != null)
            {
                checks.Add(checkTasks);
            }

            var basicCast = new ts_DataBasicCast_C(ts_evt.aktConnection, new BasicCastFilter() { Role = role });
            var checkBasicCast = GetBasicCastCheck(basicCast);
            if (checkBasicCast != null)
            {
                checks.Add(checkBasicCast);
            }

            return checks;
        }

        /// <summary>
        /// Returns null when relatedData has no task entry or its count is 0. If the expected count
        /// differs from the loaded jobs, such as 5 expected and 3 loaded, only a permission error
        /// is added and no job is listed; otherwise each job becomes an information line under a
        /// collapsed check.
        /// </summary>
        private CheckObject<IList<ts_DataTechnicalJob>> GetTasksCheck(ts_DataTechnicalJob_C tasks, IEnumerable<Tuple<string, int>> relatedData)
        {
            var rd = relatedData.FirstOrDefault(rd => rd.Item1 == Resources.ts_DataRole_Task);
            if (rd == null || rd.Item2 == 0)
            {
                return null;
            }

            var check = new CheckObject<IList<ts_DataTechnicalJob>>(tasks, Properties.Resources.RoleManager_GetTasksCheck_CheckText);
            if (rd.Item2 != tasks.Count)
            {
                check.Messages.Add(new Message(MessageType.Error, false, Properties.Resources.RoleManager_GetTasksCheck_NoPermissionMessage));
                return check;
            }
            check.Collapsed = true;

            tasks.ForEach(t => check.Messages.Add(new Message(MessageType.Information, true, t.ToString())));
            return check;
        }

        /// <summary>
        /// Reports basic casts as a single information message with no delete action, and returns
        /// null for an empty list.
        /// </summary>
        private CheckObject<IList<ts_DataBasicCast>> GetBasicCastCheck(IList<ts_DataBasicCast> basicCast)
        {
            if (basicCast.Count == 0)
            {
                return null;
            }
            var check = new CheckObject<IList<ts_DataBasicCast>>(basicCast, Properties.Resources.RoleManager_GetBasicCastCheck_CheckText, true);
            check.Messages = new List<Message>();
            check.Collapsed = true;
            check.Messages.Add(new Message(MessageType.Information, false, Properties.Resources.RoleManager_GetBasicCastCheck_MessageText));
            return check;
        }

        /// <summary>
        /// Gives each deletable cast a question line; applying the check passes the casts in the
        /// event data to DeleteAll.
        /// </summary>
        private static CheckObject<List<ts_DataCast>> GetDeletableCastCheck(List<ts_DataCast> deleatableCast)
        {
            if (deleatableCast.Count <= 0)
            {
                return null;
            }

            var check = new CheckObject<List<ts_DataCast>>(deleatableCast, Properties.Resources.RoleManager_GetDeletableCastCheck_CheckText, false)
            {
                TrueText = Properties.Resources.RoleManager_GetDeletableCastCheck_TrueText,
                FalseText = Properties.Resources.RoleManager_GetDeletableCastCheck_FalseText,
                Messages = new List<Message>(),
            };
            check.PerformApply += delegate(object sender, PerformActionEventArgs<List<ts_DataCast>> args)
            {
                return DeleteAll(args.Data);
            };
            check.Collapsed = true;
            deleatableCast.ForEach(c => check.Messages.Add(new Message(MessageType.Question, true, FormatCast(c))));
            return check;
        }

        /// <summary>
        /// One line per cast: person key name, activity type short name, then the start as a short
        /// date and as hours and minutes in the current culture.
        /// </summary>
        private static string FormatCast(ts_DataCast c)
        {
            return $@"{c.Person.KeyName} {c.Activity.ActivityType.ShortName} {c.Start:d} - {c.Start:HH:mm}";
        }

        /// <summary>
        /// Deletes every record, also after a failed delete, and returns true only if all deletes
        /// succeeded.
        /// </summary>
        private static bool DeleteAll(IEnumerable<ts_DataBase> records)
        {
            // d.Delete() sits before the && so that a false result so far cannot short-circuit the
            // remaining deletes.
            return records.Aggregate(true, (success, d) => d.Delete() && success);
        }

        /// <summary>
        /// Lists the kept past casts; unlike the deletable check, no PerformApply handler is
        /// attached here.
        /// </summary>
        private static CheckObject<List<ts_DataCast>> GetUndeleatableCastsChecks(List<ts_DataCast> undeleatableCast)
        {
            if (undeleatableCast.Count <= 0)
            {
                return null;
            }

            var check = new CheckObject<List<ts_DataCast>>(undeleatableCast, Properties.Resources.RoleManager_GetUndeleatableCastsChecks_CheckText, false);

            check.Messages = new List<Message>();
            check.Collapsed = true;
            undeleatableCast.ForEach(c => check.Messages.Add(new Message(MessageType.Question, true, FormatCast(c))));
            return check;
        }

        /// <summary>
        /// Returns null without a nonzero appointment entry. Otherwise the check's data is the
        /// casts that have contract dates, and applying hands those casts to DeleteAll. The
        /// permission error compares the expected count with the number of distinct casts: 4
        /// contract dates on 2 casts against an expected 4 adds the error. With no contract dates
        /// at all, the check still comes back, empty, carrying that error.
        /// </summary>
        private CheckObject<List<ts_DataCast>> GetContractDatesCheck(IEnumerable<ts_DataCast> casts, IEnumerable<Tuple<string, int>> relatedData)
        {
            var rd = relatedData.FirstOrDefault(rd => rd.Item1 == Resources.ts_DataRole_Appointment);
            if (rd == null || rd.Item2 == 0)
            {
                return null;
            }

            var contractDates = new ts_DataContractDate_C(ts_evt.aktConnection, casts).GroupBy(cd => cd.Cast).ToDictionary(cdg => cdg.Key, cdg => cdg);
            var check = new CheckObject<List<ts_DataCast>>(contractDates.Keys.ToList(), Properties.Resources.RoleManager_GetContractDatesCheck_CheckText, false)
            {
                Collapsed = true,
                Messages = new List<Message>(),
            };

            check.PerformApply += delegate(object sender, PerformActionEventArgs<List<ts_DataCast>> args)
            {
                return DeleteAll(args.Data);
            };

            if (contractDates.Count != rd.Item2)
            {
                check.Messages.Add(new Message(MessageType.Error, false, Properties.Resources.RoleManager_GetContractDatesCheck_PermissionErrorText));
            }

            contractDates.ForEach(c => check.Messages.Add(new Message(MessageType.Error, false, FormatCast(c.Key))));
            return check;
        }

        /// <summary>
        /// Casts with cash command positions are listed as error lines; applying passes them to
        /// DeleteAll.
        /// </summary>
        private static CheckObject<List<ts_DataCast>> GetCommandPositionsCastCheck(Dictionary<ts_DataCast, IGrouping<ts_DataCast, ts_DataCashCommandPos_Cast>> commandPositions)
        {
            if (commandPositions.Count <= 0)
            {
                return null;
            }

            var check = new CheckObject<List<ts_DataCast>>(commandPositions.Keys.ToList(), Properties.Resources.RoleManager_GetCommandPositionsCastCheck_CheckText, false)
            {
                Collapsed = true,
                Messages = new List<Message>(),
            };
            check.PerformApply += delegate(object sender, PerformActionEventArgs<List<ts_DataCast>> args)
            {
                return DeleteAll(args.Data);
            };
            commandPositions.ForEach(c => check.Messages.Add(new Message(MessageType.Error, false, FormatCast(c.Key))));
            return check;
        }

        /// <summary>
        /// Returns null without a nonzero role contract entry. Otherwise every contract of the role
        /// is listed as an error line, and a loaded count unlike the expected one adds a permission
        /// error first; expected 2 and loaded 0 yields a check holding only that error.
        /// </summary>
        [CanBeNull]
        private static CheckObject<List<ts_DataContractEngagement>> GetContractRoleCheck(ts_DataRole role, IEnumerable<Tuple<string, int>> relatedData)
        {
            var rd = relatedData.FirstOrDefault(rd => rd.Item1 == Resources.ts_DataRole_RoleContracts);
            if (rd == null || rd.Item2 == 0)
            {
                return null;
            }
            var roleContracts = new ts_DataContractEngagement_C(ts_evt.aktConnection, new PersContractRolleFilter { Roles = new[] { role } });

            var check = new CheckObject<List<ts_DataContractEngagement>>(roleContracts.ToList(), Properties.Resources.RoleManager_GetContractRoleCheck_CheckText, false)
            {
                Messages = new List<Message>(),
            };
            check.PerformApply += delegate(object sender, PerformActionEventArgs<List<ts_DataContractEngagement>> args)
            {
                return DeleteAll(args.Data);
            };
            check.Collapsed = true;
            if (roleContracts.Count != rd.Item2)
            {
                check.Messages.Add(new Message(MessageType.Error, false, Properties.Resources.RoleManager_GetContractRoleCheck_NoPermissionErrorText));
            }
            if (roleContracts.Count > 0)
            {
                roleContracts.ForEach(cr => check.Messages.Add(new Message(MessageType.Error, false, cr.Contract.ToString())));
            }

            return check;
        }
    }
}

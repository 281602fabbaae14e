/*
 * Runs the month closing for one month: for each report matrix it books column results into
 * per-contract time account month values, and it can also build cash commands with duty positions
 * and hourly positions. DoAbschluss loads the month's values into m_timeAccountValuesDAL, runs
 * PerformClosing per matrix, then saves or deletes the collected values. GetTimeAccountMonthOrNew
 * is the shared find-or-create step that all booking helpers use, so several columns can write to
 * one entry. Unless withoutClose is set, the run ends with a budget check and the departments'
 * closing update.
 */
using System;
using System.Collections.Generic;
using Common.Logging;
using System.Linq;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Core.Artistic.PersonPayOffReport;
using Jalbeno.Framework.Tools;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.CashCommand;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Security;
using Jalbeno.Dispo.Payment;
using Jalbeno.Core.Settings;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.Core.Interfaces;

namespace Jalbeno.Perso.Rapport
{
    public partial class MonatsabschlussManager
    {
        private readonly RapportManager             m_reportManager;
        private readonly YearMonth                  m_monthToClose;
        /// <summary>
        /// Working set of month values, rebuilt at the start of each DoAbschluss; entries created
        /// while closing are appended here and persisted only by DoAbschluss's final save loop.
        /// </summary>
        private          IList<ts_DataTimeAccountMonthValue> m_timeAccountValuesDAL;
        private readonly Lazy<ILog>          m_log;
        /// <summary>
        /// Set only when DoAbschluss receives a creator, otherwise it keeps the value from an
        /// earlier call; used for duty positions and per-column positions.
        /// </summary>
        private          CashCommandCreator m_cashCommandCreator;
        private readonly Lazy<ISettingsService> m_settingsService;

        /// <summary>
        /// Stored together with m_cashCommandCreator when DoAbschluss is given a creator.
        /// </summary>
        private CCGroupformat m_groupDates;

        public enum CCGroupformat
        {
            ItemPerDate,
            GroupedByDateWithDescription,
            GroupedByDate,
        }

 

        /// <summary>
        /// Returns the matching entry or creates one for m_monthToClose, appending it to
        /// m_timeAccountValuesDAL so later calls with the same key reuse it instead of making a
        /// duplicate; nothing is saved here. diffAccount goes into ToDifferentTimeAccount for
        /// zmtTransferOut and into FromDifferentTimeAccount for every other type, which matches the
        /// lookup in GetTimeAccountMonth.
        /// </summary>
        [NotNull]
        private ts_DataTimeAccountMonthValue GetTimeAccountMonthOrNew([NotNull] ts_DataContract contract, [NotNull] ts_DataTimeAccount timeAccount, ts_DataTimeAccountMonthValue.eZmType type, [CanBeNull] ts_DataTimeAccount diffAccount = null)
        {
            var res = GetTimeAccountMonth(contract, timeAccount, type, diffAccount);
            if (res == null)
            {
                res = ts_evt.DataCache.GetDataNew<ts_DataTimeAccountMonthValue_C, ts_DataTimeAccountMonthValue>();
                res.Contract = contract;
                res.YearMonth = m_monthToClose;
                res.TimeAccount = timeAccount;
                res.ZmType = type;
                if (type == ts_DataTimeAccountMonthValue.eZmType.zmtTransferOut)
                {
                    res.ToDifferentTimeAccount = diffAccount;
                }
                else
                {
                    res.FromDifferentTimeAccount = diffAccount;
                }
                m_timeAccountValuesDAL.Add(res);
            }

            return res;
        }

        /// <summary>
        /// Matches on account id, contract id and type, then compares diffAccount with
        /// ToDifferentTimeAccount for zmtTransferOut or FromDifferentTimeAccount otherwise
        /// (&amp;&amp; binds tighter than ||); a null diffAccount only matches entries without that
        /// link.
        /// </summary>
        [CanBeNull]
        private ts_DataTimeAccountMonthValue GetTimeAccountMonth([NotNull] ts_DataContract contract, [NotNull] ts_DataTimeAccount timeAccount, ts_DataTimeAccountMonthValue.eZmType type, [CanBeNull] ts_DataTimeAccount diffAccount)
        {
            return m_timeAccountValuesDAL.FirstOrDefault(n => n.TimeAccountId == timeAccount.TimeAccountId && n.ContractId == contract.ContractId && n.ZmType == type && (n.FromDifferentTimeAccount == diffAccount && type != ts_DataTimeAccountMonthValue.eZmType.zmtTransferOut || n.ToDifferentTimeAccount == diffAccount && type == ts_DataTimeAccountMonthValue.eZmType.zmtTransferOut));
        }

        /// <summary>
        /// Returns the exceeded budgets on success, an empty list when withoutClose is set, or a
        /// failure carrying the first save error.
        /// </summary>
        [NotNull]
        public OperationResult<IList<BudgetMessage>> DoAbschluss(IList<ts_DataDepartment> departments, bool withoutClose, bool createCashCommands = false, [CanBeNull] CashCommandCreator cashCommandCreator = null, CCGroupformat ccGroupformat = CCGroupformat.ItemPerDate, [CanBeNull] ts_DataCashCommand_C existingCommands = null, IList<ts_DataPerson> clearedPersons = null)
        {
            m_timeAccountValuesDAL = CreateTimeAccountValuesDAL();
            clearedPersons = clearedPersons ?? new List<ts_DataPerson>();

            if (!withoutClose)
            {
                // Obsolete entries are only deleted for a real closing; a withoutClose run keeps
                // them.
                foreach (var obsolete in m_timeAccountValuesDAL.Where(IsRemovedBeforeClosing))
                {
                    obsolete.Delete();
                }
            }
            // Must follow the delete loop so deleted entries are not found again by
            // GetTimeAccountMonth and are not reused.
            m_timeAccountValuesDAL = m_timeAccountValuesDAL.Where(n => !n.IsDeleted).ToList();

            var rpX = m_reportManager.Rapporte.Where(r => r != null).ToList();

            if (cashCommandCreator != null)
            {
                m_groupDates          = ccGroupformat;
                m_cashCommandCreator = cashCommandCreator;
            }
            ILookup<ts_DataPerson, DutyCashCommandPosInfo> dutiesForPersons = null;
            // When this wage type is null, no duty positions are built at all.
            var payOffSalaryPerso = m_settingsService.Value.GetGlobalSetting<PersoApplicationSettings>()?.WageTypeForDutyCashCommandPositionsEffective;
            if (createCashCommands && payOffSalaryPerso !=null)
            {
                // Cleared persons are excluded; a lookup returns an empty sequence for a person
                // without duties, so the indexer further down needs no key check.
                dutiesForPersons = m_reportManager.CreateDutyCashCommandPositions(departments, rpX.Select(r=>r.Contract.Person).Except(clearedPersons).ToList(), m_monthToClose.GetZeitraum(), payOffSalaryPerso).ToLookup(i=>i.Person);
            }

            ts_DataCostUnit defaultCostUnit = null;
            // The default 0 means no default cost unit; only a positive id is looked up.
            int defaultCostUnitId = m_settingsService.Value.GetGlobalSetting<int>(new SettingsInfo() { Section = "CashCommands", Key = "DefaultPersoCostUnit"}, 0);
            if (defaultCostUnitId > 0)
            {
                defaultCostUnit = ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataCostUnit_C, ts_DataCostUnit>(defaultCostUnitId);
            }

            foreach (var rmx in rpX)
            {
                ts_DataCashCommand command = null;
                if (createCashCommands)
                {
                    // A command is only made when the contract has a cost center at the start of
                    // the visible period, the user has write rights on cash commands for the owner
                    // group, and the person is not in clearedPersons.
                    if (rmx.Contract.GetEffectiveCostCenter(rmx.VisiblePeriod.Start) != null && ts_evt.Security.User.RightInGroup(rmx.Contract.OwnerGroup, ts_DataPermission.ts_PermissionArea.CashCommands) == GroupRight.Write && !clearedPersons.Contains(rmx.Contract.Person))
                    {
                        
                        command = CashCommandCreator.GetNewCashCommand(existingCommands, rmx.Contract, CreateCashCommandMergeOption.None, m_monthToClose.GetZeitraum(), null);
                        if (payOffSalaryPerso != null)
                        {
                            // --- Dutiezeiten auszahlen 
                            foreach (var p in dutiesForPersons[rmx.Contract.Person])
                            {
                                command.Positions.Add(m_cashCommandCreator.GetNewDutyCashCommandPosition(command, p.DutyMark, payOffSalaryPerso, p.Date, p.DutyValue));
                            }
                        }
                    }
                }

                // Runs for every matrix, with or without a command; command is null when no cash
                // command applies.
                PerformClosing(rmx, command, defaultCostUnit);

                // Commands that received neither duty nor column positions are not saved here.
                if (command != null && command.HasPositions)
                {
                    command.Save();
                }
            }

            // Only dirty values are saved, and zero values only when existing and entered by hand,
            // so an automatic zero entry is never written; the first failed save stops the run and
            // returns its message, leaving later values unsaved.
            foreach (var value in m_timeAccountValuesDAL.Where(n => n.IsDirty && (n.DataValue != 0 || (n.IsNew == false && n.IsManualEntry))))
            {
                string message;
                if (!value.Save(out message))
                {
                    string messageWithInfo;
                    if (value.IsLocked)
                    {
                        messageWithInfo = string.Format("Keine Berechtigung den Zeitkontenwert für '{0}' im Monat '{1}' zu schreiben!\n{2}",
                                                         value.Contract.Person.KeyName, value.YearMonth, message);
                    }
                    else
                    {
                        messageWithInfo = string.Format(Properties.Resources.MonatsabschlussManager_SaveFailedMessage, message);
                    }
                    m_log.Value.Error(m => m(messageWithInfo));
                    return OperationResult.Failed<IList<BudgetMessage>>(messageWithInfo);
                }
            }
            // Dirty automatic entries whose value is zero, which the save loop skipped, are
            // removed instead of being kept.
            foreach (var n in m_timeAccountValuesDAL.Where(n => n.IsDirty && !n.IsManualEntry && n.DataValue == 0))
            {
                n.Delete();
            }

            if (withoutClose)
            {
                return OperationResult.Succeeded<IList<BudgetMessage>>(new List<BudgetMessage>(0));
            }

            // The budget check reads values from storage, so it runs after the save loop.
            var check = CheckTimeBudget(departments);
            UpdateDepartmentsMonthClosingValue(departments, m_monthToClose, m_log);
            return OperationResult.Succeeded<IList<BudgetMessage>>(check);
        }

        /// <summary>
        /// One exceeded budget: the budget, the summed value that exceeded it, and the month being
        /// closed.
        /// </summary>
        public class BudgetMessage
        {
            [NotNull]
            public ts_DataTimeAccountBudget Budget { get; set; }
            public double                   TimeAccountValue { get; set; }
            public YearMonth                YearMonth { get; set; }
        }

        [NotNull]
        private IList<BudgetMessage> CheckTimeBudget(IEnumerable<ts_DataDepartment> departments)
        {
            IList<BudgetMessage> res = new List<BudgetMessage>();
            foreach (var dep in departments)
            {
                // Only department periods that contain the month being closed contribute budgets.
                foreach (var n in dep.Periods.Where(n => n.PeriodMonth.Contains(m_monthToClose)).ToList().SelectMany(n => n.TimeAccountBudgets))
                {
                    double         isValue = 0.0;
                    // Sums from the period's closing start month up to and including the month
                    // being closed.
                    var            period  = new PeriodMonth(n.YearClose.VonYearMonth, m_monthToClose);
                    // Actually counts only closing values (primary and secondary), Rapidly counts
                    // zmtAllTypes2; any other base leaves isValue at 0.
                    if (n.BudgetBase == BudgetBase.Actually)
                    {
                        isValue = ts_DataTimeAccountMonthValue_C.LoadZeitkonten(period, null, dep, new [] { n.TimeAccount }, ts_DataTimeAccountMonthValue.eZmType.zmtClosePrimary | ts_DataTimeAccountMonthValue.eZmType.zmtCloseSecondary).Sum(n => n.Value);
                    }
                    else if (n.BudgetBase == BudgetBase.Rapidly)
                    {
                        isValue = ts_DataTimeAccountMonthValue_C.LoadZeitkonten(period, null, dep, new [] { n.TimeAccount }, ts_DataTimeAccountMonthValue.eZmType.zmtAllTypes2).Sum(n => n.Value);
                    }

                    // Example: BudgetValue 100 and summed 120 gives a message with 120; an equal
                    // value is not reported.
                    if (n.BudgetValue < isValue)
                    {
                        res.Add(new BudgetMessage() { Budget = n, TimeAccountValue = isValue, YearMonth = m_monthToClose });
                    }
                }
            }

            return res;
        }
        /// <summary>
        /// Loads the cash commands of the given persons for a billing period and then loads and
        /// casts their positions, so the returned collection has positions available.
        /// </summary>
        private static ts_DataCashCommand_C LoadCashCommands(IEnumerable<ts_DataPerson> persons, Zeitraum period)
        {
            var cashCommands = new ts_DataCashCommand_C(ts_evt.aktConnection, new CashCommandFilter()
            {
                BillingPeriod = period,
                Persons       = persons
            });
            ts_DataCashCommandPos_C.LoadPositionCast(
                                                     ts_DataCashCommand_C
                                                         .LoadPositions(cashCommands)
                                                         .OfType<ts_DataCashCommandPos>()
                                                         .ToList());
            return cashCommands;
        }

        /// <summary>
        /// Works column by column; columns whose calculation returns null are skipped entirely, so
        /// none of their accounts are touched.
        /// </summary>
        private void PerformClosing(RapportMatrix rmx, [CanBeNull] ts_DataCashCommand command, [CanBeNull] ts_DataCostUnit defaultCostUnit)
        {
            // --- Es wird Spaltenweise durchgerechnet
            for (var c = 0; c < rmx.Spalten.Length; c++)
            {
                var result = rmx.CalculateColumnValue(c);
                if (result == null)
                {
                    continue;
                }

                var column = rmx.Spalten[c];

                // --- Zeitkonto
                var timeAccount = GetTimeAccountMonthOrNew(rmx.Contract, column.EffectivTimeAccount, ts_DataTimeAccountMonthValue.eZmType.zmtClosePrimary);
                // Accumulates, so columns sharing one effective account add up: 3.5 and 2 give 5.5
                // on the same zmtClosePrimary entry.
                timeAccount.DataValue += result.TimeAccountValue;

                if (rmx.Spalten[c].InAccount != rmx.Spalten[c].EffectivTimeAccount)
                {
                    var usage = rmx.Contract.TimeAccountUsage.FirstOrDefault(n => n.TimeAccountId == rmx.Spalten[c].EffectivTimeAccount.TimeAccountId);
                    // With a best or worst value output rule the other value is added to the
                    // effective account's entry as well.
                    if (usage != null && (usage.OutputBehavior == TimeAccountOutputBehavior.ZC_BestValue || usage.OutputBehavior == TimeAccountOutputBehavior.ZC_WorstValue))
                    {
                        timeAccount.DataValue += result.OtherTimeAccountValue;
                    }
                    // NUR wenn der Wert nicht anderweitig verbucht wird
                    else if (rmx.Spalten[c].PayOutRule.PayOutValuesFrom == null)
                    {
                        // --- Weiteres Zeitkonto
                        var timeAccountDiff =
                            GetTimeAccountMonthOrNew(rmx.Contract,
                                                     rmx.Spalten[c].InAccount,
                                                     ts_DataTimeAccountMonthValue.eZmType.zmtClosePrimary,
                                                     rmx.Spalten[c].EffectivTimeAccount);
                        // Assigned, not added, on an entry linked from the effective account, so
                        // when several columns reach it the last one wins.
                        timeAccountDiff.DataValue = result.OtherTimeAccountValue;
                    }
                }

                // --- Auszahlung vor Faktor
                PerformPayOutBeforeFactor(rmx.Contract, column.EffectivTimeAccount, result.PayOutBeforeFactorValue);

                // --- Auszahlung nach Faktor
                PerformPayOutAfterFactor(rmx.Contract, column.ForwardTimeAccount, result.PayOutAfterFactorValue);

                // --- Umbuchungen auf andere Zeitkonten
                PerformTransfer(rmx.Contract, column.EffectivTimeAccount, column.InAccount, result);

                // --- Falls stündlich abgrechnen, dann Bruttoabrechnung schreiben
                if (command != null)
                {
                    CreateCashCommandPositions(rmx, command, c, result, defaultCostUnit);
                }
                // Booked only when an additional account exists and its value is non-zero; the
                // value overwrites the entry.
                if (rmx.GetAdditionalTimeAccount(c) != null && rmx.GetAdditionalMonthValue(c) != 0.0)
                {
                    var cj = GetTimeAccountMonthOrNew(rmx.Contract,
                                        rmx.GetAdditionalTimeAccount(c),
                                        ts_DataTimeAccountMonthValue.eZmType.zmtClosePrimary);

                    cj.DataValue = rmx.GetAdditionalMonthValue(c);
                }
            }
        }
        /// <summary>
        /// Books a paired transfer: the source gets a zmtTransferOut entry pointing to the target,
        /// and the target gets a zmtTransferIn entry pointing back with the negated value, e.g. 5
        /// gives +5 out and -5 in. Manual entries keep their values; nothing happens when both
        /// accounts share an id.
        /// </summary>
        private void PerformTransfer(ts_DataContract contract, ts_DataTimeAccount account, ts_DataTimeAccount targetAccount, RapportAndPayOutResult result)
        {
            if (account.TimeAccountId == targetAccount.TimeAccountId)
            {
                return;
            }
            // --- Umbuchung ohne Lohn auf ein anderes Zeitkonto
            var tc = GetTimeAccountMonthOrNew(contract, account, ts_DataTimeAccountMonthValue.eZmType.zmtTransferOut, targetAccount);
            if (!tc.IsManualEntry)
            {
                tc.DataValue = result.OutgoingTransferToValue;
            }

            var tr = GetTimeAccountMonthOrNew(contract, targetAccount, ts_DataTimeAccountMonthValue.eZmType.zmtTransferIn, account);
            if (!tr.IsManualEntry)
            {
                tr.DataValue = -result.OutgoingTransferToValue;
            }
        }

        /// <summary>
        /// A new command is saved before its first column positions are built, so later columns
        /// find IsNew false and skip this save.
        /// </summary>
        private void CreateCashCommandPositions(RapportMatrix rmx, ts_DataCashCommand command, int c, RapportAndPayOutResult result, [CanBeNull] ts_DataCostUnit defaultCostUnit)
        {
            if (command.IsNew)
            {
                command.Save();
            }
            var bonus = rmx.GetBonus(c, result, true, defaultCostUnit);
            
            m_cashCommandCreator.CreatePersoPositions(bonus, command);
        }

        /// <summary>
        /// Posts on ForwardTimeAccount as zmtAuszahlung. The first call already creates the entry,
        /// so both branches find that same entry; it is overwritten unless it is an existing manual
        /// entry.
        /// </summary>
        private void PerformPayOutAfterFactor([NotNull] ts_DataContract contract, [NotNull] ts_DataTimeAccount account, double payOutValue)
        {
            ts_DataTimeAccountMonthValue result = GetTimeAccountMonthOrNew(contract, account, ts_DataTimeAccountMonthValue.eZmType.zmtAuszahlung);
            if (payOutValue == 0)
            {
                result = GetTimeAccountMonthOrNew(contract, account, ts_DataTimeAccountMonthValue.eZmType.zmtAuszahlung);
            }
            else
            {
                result = GetTimeAccountMonth(contract, account, ts_DataTimeAccountMonthValue.eZmType.zmtAuszahlung, null);
            }
            
            if (result != null)
            {
                if (result.IsNew || !result.IsManualEntry)
                    result.DataValue = payOutValue;
            }
        }

        /// <summary>
        /// Posts on the effective account as zmtAuszahlungBeforeFactor, overwriting unless the
        /// entry is an existing manual one.
        /// </summary>
        private void PerformPayOutBeforeFactor([NotNull] ts_DataContract contract, [NotNull] ts_DataTimeAccount account, double payOutValue)
        {
            var result = GetTimeAccountMonthOrNew(contract, account, ts_DataTimeAccountMonthValue.eZmType.zmtAuszahlungBeforeFactor);
            if (result.IsNew || !result.IsManualEntry)
                result.DataValue = payOutValue;
        }

        /// <summary>
        /// Loads the values of all contracts of the report manager for the single month
        /// m_monthToClose.
        /// </summary>
        private ts_DataTimeAccountMonthValue_C CreateTimeAccountValuesDAL()
        {
            return new ts_DataTimeAccountMonthValue_C(ts_evt.aktConnection,
                                                      m_reportManager.Contracts,
                                                      new PeriodMonth(m_monthToClose, m_monthToClose));
        }
    }
}

/*
 * Fills duty entries for one department and roster type from each contract's working cycle over a
 * period. The constructor collects the contracts that have working-time models, keyed by contract
 * id. Callers set Period and then call TryZyklusPlanen, which loads the duty roster, validates,
 * reports problems through ValidationError, and runs ZyklusPlanen unless validation ends in
 * TerminationError. ZyklusPlanen walks every day and contract, fills or resets the duty entry from
 * the cycle and saves all touched entries in one call. Transactions raised by the duty roster
 * manager are passed on through TransactionAdded.
 */
using Jalbeno.Core.Events;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;
using Jalbeno.Perso.Properties;
using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.Perso.EinsatzPlan
{
    public class ZyklusManager
    {
        /// <summary>
        /// Results of ValidateZyklus; in TryZyklusPlanen only TerminationError stops planning.
        /// </summary>
        public enum ValidationResult
        {
            Ok,
            GeneralError,
            TerminationError,
            OverlapWarning
        }

        public event ValidationErrorEventHandler? ValidationError;

        public event TransactionAddedEventHandler? TransactionAdded;

        public ZyklusManager(ts_DataDepartment department, ts_DataRosterType dutyRosterType)
        {
            m_department = department;
            m_eintragArt = dutyRosterType;
            // Only contracts with at least one working-time model take part; Dictionary.Add throws
            // if two of them share a ContractId.
            var contracts = department.Contracts.Where(v => 0 < v.ContractWorkingTimeModels.Count).ToList();
            dict = new Dictionary<int, ts_DataContract>();
            foreach (var n in contracts)
            {
                dict.Add(n.ContractId, n);
            }
            m_dictEingeplanteVertraege = new Dictionary<int, EingeplanteVertraege>();
        }

        /// <summary>
        /// Removing a contract that is not in the dictionary does nothing.
        /// </summary>
        public void RemoveContract(ts_DataContract contracts)
        {
            if (dict.ContainsKey(contracts.ContractId))
            {
                dict.Remove(contracts.ContractId);
            }    
        }

        private void OnTransactionAdded(int transactionId)
        {
            TransactionAdded?.Invoke(this, new TransactionAddedEventArgs(transactionId));
        }

        public IDictionary<int, ts_DataContract> Vertraege
        {
            get {  return dict; }
        }

        public Zeitraum Period
        {
            get { return m_period; }
            set { m_period = value; }
        }

        public System.DateTime MinDate
        {
           get
           {
                if (m_department.MonatsabschlussDatum.HasValue)
                    return m_department.MonatsabschlussDatum.Value.AddDays(1);
                else 
                    return ts_DateTime.BaseDatePeriod.Start;
           }
        }

        /// <summary>
        /// Counts the existing non-empty duty entries per contract found during validation; as a
        /// struct it is copied out, incremented and written back.
        /// </summary>
        private struct EingeplanteVertraege
        {
            public ts_DataContract contract;
            public int count;
        }

        /// <summary>
        /// m_dm is assigned only in TryZyklusPlanen, so that method must have run before this one.
        /// </summary>
        public bool ZyklusPlanen()
        {
            var ts= m_period.End - m_period.Start;
            var size = (ts.Days * dict.Count);

            IList<DutyDay> listDutyDays = new List<DutyDay>(ts.Days * dict.Count);

            using (var progress = new ProgressNotifier(nameof(ZyklusManager), size))
            {
                // The loop includes the end day, so a period whose end lies two days after its
                // start plans three days.
                for (var day = 0; day <= ts.Days; day++)
                {
                    var date = m_period.Start.AddDays(day);
                    progress.SetProgress(day, date.ToShortDateString());

                    foreach (var x in dict.Values)
                    {
                        // Days outside the contract's own period, and days without a cycle or
                        // whose cycle offset is invalid, are skipped for that contract.
                        if (!x.Period.ContainsDate(date))
                            continue;

                        var ctr = x.GetContractPersoWorkingCycle(date);
                        if (ctr == null || !ctr.IsOffsetValid)
                            continue;

                        var ddEintrag = m_dm.GetDienstplanEintrag(x, date);
                        if (ddEintrag == null)
                            continue;

                        // New entries get roster type, contract and date; existing entries keep
                        // these but have all shifts cleared, so a day whose cycle entry has no
                        // AzTyp is saved with empty shifts.
                        if (ddEintrag.IsNew)
                        {
                            ddEintrag.DutyRosterTypes = m_eintragArt;
                            ddEintrag.Contract = dict[x.ContractId];
                            ddEintrag.Date = date;
                        }
                        else
                        {
                            ddEintrag.WorkShifts.ForEach(n => n.ClearShift());
                        }

                        var cntr = ctr.GetCycleEntry(date);
                        if (cntr.AzTyp != null)
                        {
                            DutyRosterTools.ApplyShift(ddEintrag, cntr.AzTyp);
                            // A note already present on the late shift is kept; only an empty one
                            // takes the cycle entry's note.
                            var spaetSchicht = ddEintrag.GetWorkShift(ts_Schicht.Spaet);
                            if (spaetSchicht.Note == string.Empty)
                            {
                                spaetSchicht.Note = cntr.AzTyp.Note;
                            }
                        }
                        listDutyDays.Add(ddEintrag);
                    }
                }
            }
            // All touched entries are saved in one call, and its result is the method's result.
            return m_dm.Save(listDutyDays);   
        }

        public bool TryZyklusPlanen()
        {
            // Period must be set before this call, since it is used for loading and validation; a
            // roster manager is fetched and loaded on every call and its transactions are
            // forwarded.
            m_dm = DienstplanManager.GetManager(m_department);
            m_dm.TransactionAdded += DmOnTransactionAdded;

            m_dm.LoadData(m_period, m_eintragArt,m_period.Start);

            IList<ICheckObjects> checkObjects = null;
            var result = ValidateZyklus();
            // On an overlap, each contract that already has entries gets a check object and is
            // removed from dict, so it is planned only if the handler applies the object, which
            // re-adds it through co_PerformApply. Without a ValidationError subscriber nothing is
            // removed, and the existing entries are planned over.
            if (result == ValidationResult.OverlapWarning && ValidationError != null)
            {
                checkObjects = new List<ICheckObjects>();
                foreach (var co in m_dictEingeplanteVertraege.Values.Select(v => v))
                {
                    // A count of 1 selects the singular entry text, any other count the plural.
                    var entry = co.count == 1 ? Resources.ZyklusManager_Entry : Resources.ZyklusManager_Entries;
                    var checkObject = new CheckObject<ts_DataContract>(co.contract, co.contract.PersonName + ": " + co.count.ToString() + entry + Resources.ZyklusManager_Found);
                    checkObject.AddWarning(Resources.ZyklusManager_DoPlaningQuestion);
                    checkObject.PerformApply += co_PerformApply;
                    checkObject.PerformReject += co_PerformReject;
                    checkObjects.Add(checkObject);
                    RemoveContract(co.contract);
                }
            }

            // Errors are only reported through the event. Planning runs afterwards for every
            // result except TerminationError.
            if (ValidationError != null && result != ValidationResult.Ok)
            {
                ValidationError.Invoke(this, new ValidationErrorEventArgs(checkObjects));
            }
            if (result == ValidationResult.TerminationError)
                return false;
            return ZyklusPlanen();
        }

        private void DmOnTransactionAdded(object sender, TransactionAddedEventArgs transactionAddedEventArgs)
        {
            OnTransactionAdded(transactionAddedEventArgs.TransactionId);
        }

        /// <summary>
        /// Rejecting leaves the contract out of dict, so it is not planned.
        /// </summary>
        private bool co_PerformReject(object sender, PerformActionEventArgs<ts_DataContract> e)
        {
            return true;
        }

        private bool co_PerformApply(object sender, PerformActionEventArgs<ts_DataContract> e)
        {
            // Re-adds a contract that was removed because of existing entries, so ZyklusPlanen
            // plans it; Dictionary.Add throws if the id is already present.
            dict.Add(e.Data.ContractId, e.Data);
            return true;
        }

        private ValidationResult ValidateZyklus()
        {
            // With no contracts left there is nothing to plan.
            if (dict.Values.Count.Equals(0))
            {
                return ValidationResult.GeneralError;
            }

            var result = ValidationResult.Ok;

            var contractPersoList = new List<ts_DataContractDepartment>();
            foreach (var ctr in dict.Values)
            {
                // Contracts without a department contract for the period are left out of the
                // closing-date check.
                var contractPerso = ctr.GetContractDepartment(m_period);
                if (contractPerso == null)
                    continue;

                contractPersoList.Add(contractPerso);

                var workAreaDepartment = contractPerso.WorkArea.Department;
                var termindatum = workAreaDepartment.MonthClosedUntil;
                // A work-area department whose closing date reaches the period start or beyond
                // sets TerminationError; a month closed up to the 31st with a period starting on
                // the 31st or earlier stops planning.
                if (m_period.Start <= termindatum || termindatum >= m_period.End )
                {
                    result = ValidationResult.TerminationError;
                }
            }
            // Comparing with 0 means comparing with Ok, the first enum member, so a termination
            // error returns before any overlaps are counted.
            if (result != 0)
                return result;

            // Counts existing non-empty entries inside the period, only for contracts that are
            // still in dict.
            foreach (var d in m_dm.GetEintraege().Where(n => m_period.ContainsDate(n.Date) && !n.IsEmpty && dict.ContainsKey(n.ContractId)))
            {
                EingeplanteVertraege contract;
                if (m_dictEingeplanteVertraege.TryGetValue(d.ContractId, out contract))
                {
                    contract.count++;
                    m_dictEingeplanteVertraege[d.ContractId] = contract;
                }
                else
                {
                    contract = new EingeplanteVertraege { contract = d.Contract, count = 1 };
                    m_dictEingeplanteVertraege.Add(d.ContractId, contract);
                }
            }

            // Any contract with existing entries turns the result into OverlapWarning.
            if(0<m_dictEingeplanteVertraege.Count)
                return ValidationResult.OverlapWarning;

            return ValidationResult.Ok;

            
        }

        //---members

        private readonly ts_DataDepartment m_department;
        private readonly ts_DataRosterType m_eintragArt;
        private readonly Dictionary<int, EingeplanteVertraege> m_dictEingeplanteVertraege;
        private Zeitraum m_period;
        private readonly  IDictionary<int, ts_DataContract> dict;
        private DienstplanManager m_dm;
    }
}

/*
 * Manages the bonus records of a duty roster's contracts for a single day. The constructor loads
 * that day's records and places each one in a matrix of contract by bonus type, collecting a text
 * line for every record that cannot be placed. GetZulage returns a stored record or, if the
 * contract has a duty entry that day, creates one, registers it in the matrix and attaches it to
 * the entry. SaveZulage attaches a new record to its duty entry when needed and then saves it.
 */
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Matrix;
using Jalbeno.Framework.Tools;
using System;
using System.Linq;

namespace Jalbeno.Perso.EinsatzPlan
{
    public class ZulagenManager
    {
        public ZulagenManager(DienstplanManager dutyRosterManager, DateTime date)
        {
            m_dutyRosterManager = dutyRosterManager;
            m_date = date;

            // Contracts holds the ContractPerso of each ContracralviVia item, while the matrix
            // rows use dutyRosterManager.Contracts.
            Contracts = dutyRosterManager.ContracralviVia.Select(n => n.ContractPerso).ToArray();
            m_bonuses = dutyRosterManager.Bonus.ToList();
            // Rows are the roster's contracts and columns the roster's bonus types.
            m_dutyBonusMatrix = new Matrixplan<ts_DataContract, ts_DataBonus, ts_DataBonusRosterData>(dutyRosterManager.Contracts, m_bonuses);

            // Loads the bonus records of the single day date for the roster's contracts.
            m_dutyBonusesDAL = new ts_DataBonusRosterData_C(ts_evt.aktConnection, new Zeitraum(date), dutyRosterManager.Contracts);
            m_allocateErrors = string.Empty;
            foreach (var bonusData in m_dutyBonusesDAL)
            {
                if(!m_dutyBonusMatrix.TrySetData(bonusData.Contract, bonusData.BonusType, bonusData))
                {
                    // Each record that TrySetData rejects adds one line of person name, bonus name
                    // and value, exposed by NonAllocated; an empty string means every record was
                    // placed.
                    m_allocateErrors += bonusData.Contract.PersonName + " " + bonusData.BonusType.Name + " " + bonusData.BonusValue.ToString() + "\n";
                }
            }
        }

        public string NonAllocated
        {
            get {
                return m_allocateErrors;
            }
        }

        public ts_DataContractDepartment[] Contracts { get; private set; }

        public DateTime Date
        {
            get { return m_date; }
        }

        public ts_DataDepartment Department
        {
            get { return m_dutyRosterManager.Department; }
        }

        public System.Collections.Generic.IList<ts_DataBonus> Bonuses
        {
            get { return m_bonuses; }
        }

        [CanBeNull]
        public DutyDay GetDienstplanEintrag(ts_DataContract contracts)
        {
            return m_dutyRosterManager.GetDienstplanEintrag(contracts, m_date);
        }

        [CanBeNull]
        public ts_DataBonusRosterData GetZulage(ts_DataContract contract, ts_DataBonus bonus, bool getNew = true)
        {
            // Without a duty entry for the contract on this day, nothing is returned or created,
            // even when getNew is true.
            var ddEintrag = m_dutyRosterManager.GetDienstplanEintrag(contract, m_date);
            if (ddEintrag == null)
            {
                return null;
            }

            ts_DataBonusRosterData zulage;
            // A cell that exists but holds null counts as missing.
            if (m_dutyBonusMatrix.TryGetData(contract, bonus, out zulage))
            {
                if (zulage != null)
                {
                    return zulage;
                }
            }

            // With getNew false the method is a lookup only.
            if (!getNew)
                return null;

            zulage = ts_evt.DataCache.GetDataNew<ts_DataBonusRosterData_C, ts_DataBonusRosterData>();
            // The default cost unit is set only when the bonus type allows cost units at all and a
            // default has been assigned.
            if (bonus.IsCostUnitAssignable != ts_DataBonus.CostUnitAssignableMode.Never && DefaultCostUnit != null)
            {
                zulage.CostUnit = DefaultCostUnit;
            }
            zulage.Date = m_date;
            zulage.Contract = contract;
            zulage.BonusType = bonus;
            // The new record is registered in the matrix and in the duty entry's bonus list, so
            // later calls return the same object; it is not saved here.
            m_dutyBonusMatrix.SetData(contract, bonus, zulage);
            ddEintrag.BonusList.Add(zulage);

            return zulage;
        }

        public ts_DataCostUnit DefaultCostUnit { get; set; }

        /// <summary>
        /// Unlike GetZulage, this neither registers the record in the matrix nor attaches it to a
        /// duty entry.
        /// </summary>
        public ts_DataBonusRosterData GetNew()
        {
            return m_dutyBonusesDAL.GetNew();
        }

        public void SaveZulage(ts_DataBonusRosterData zulage)
        {
            if (zulage == null) return;

            // Only new records are attached, and only when the contract has a duty entry that day
            // whose list does not already hold the record, so saving twice adds no duplicate.
            if (zulage.IsNew)
            {
                var eintrag = GetDienstplanEintrag(zulage.Contract);
                if (eintrag != null && !eintrag.BonusList.Contains(zulage))
                {
                    eintrag.BonusList.Add(zulage);
                }
            }
            zulage.Save();
        }

        //--- members

        private readonly Matrixplan<ts_DataContract, ts_DataBonus, ts_DataBonusRosterData> m_dutyBonusMatrix;
        private readonly DienstplanManager m_dutyRosterManager;
        private readonly DateTime m_date;
        private readonly ts_DataBonusRosterData_C m_dutyBonusesDAL;
        private readonly System.Collections.Generic.List<ts_DataBonus> m_bonuses;
        private readonly string m_allocateErrors;
    }
}

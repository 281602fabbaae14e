/*
 * Keeps one person's bonus roster entries in a matrix keyed by date and bonus type, and reads,
 * creates, changes and deletes them. The setters go through GetBonusOrNew, which creates an entry
 * only for a date that one of the person's contracts covers. It puts that entry into the matrix
 * before anything is saved. DeleteBonus clears a matrix cell only after the entry's own delete
 * succeeds.
 */
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Perso;
using Jalbeno.Core.Interfaces;
using Jalbeno.Framework.Matrix;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Tools;
using Jalbeno.Framework.Annotations;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Global;
using Jalbeno.Framework;

namespace Jalbeno.Core
{
	public class PersonDayBonusMatrix
	{
        /// <summary>
        /// Maps a (date, bonus type) pair to a roster entry; the code treats a null result as an
        /// empty cell.
        /// </summary>
        private readonly Matrixplan<Date, ts_DataBonus, ts_DataBonusRosterData> m_data;
        private readonly IList<ts_DataBonus> m_bonusDepartment;
        private readonly IList<ts_DataContract> m_contracts;
        private readonly IMessageService m_messageService;

        public ts_DataBonusRosterData GetBonus(Date date, ts_DataBonus bonusType)
	    {
            return m_data.GetData(date, bonusType);
	    }

        public IList<ts_DataBonus> BonusTypes
        {
            get { return m_bonusDepartment; }
        }

        /// <summary>
        /// Returns false only when no entry exists and no contract covers the date. The double is
        /// narrowed to float, so 0.1 is stored as about 0.100000001.
        /// </summary>
        public bool SetBonusValue(Date date, ts_DataBonus bonusType, double value)
        {
            var bonus = GetBonusOrNew(date, bonusType);
            if (bonus == null)
            {
                return false;
            }

            if (bonusType != null)
            {
                bonus.BonusValue = (float) value;
                bonus.Save();
            }

            return true;
        }

        public bool DeleteBonus(Date date, [NotNull] ts_DataBonus bonusType)
        {
            // A missing entry counts as already deleted, so deleting the same cell twice returns
            // true both times.
            var bonus = GetBonus(date, bonusType);
            if (bonus == null)
            {
                return true;
            }
            var deleted = bonus.Delete();
            if (deleted)
            {
                // The cell is removed only after the stored delete succeeds; a failed delete
                // leaves the matrix unchanged and returns false.
                m_data.DeleteData(date, bonusType);
                return true;
            }
            return false;
        }

        public bool SetBonusCostUnit(Date date, [NotNull] ts_DataBonus bonusType, [CanBeNull] ts_DataCostUnit value)
        {
            var bonus = GetBonusOrNew(date, bonusType);
            if (bonus != null)
            {
                bonus.CostUnit = value;
                string message;
                // When the save fails, the warning text is shown and false is returned. The new
                // cost unit still stays set on the entry held in the matrix.
                var result = bonus.Save(out message);
                if (!result)
                {
                    m_messageService.ShowWarning(message);
                }
                return result;
            }
            return false;
        }

        [CanBeNull]
        private ts_DataBonusRosterData GetBonusOrNew(Date date, ts_DataBonus bonusType)
        {
            var bonus = m_data.GetData(date, bonusType);
            if (bonus == null)
            {
                // The first contract whose period contains the date is used, so overlapping
                // periods are decided by list order.
                var personCont = m_contracts.FirstOrDefault(n => n.DatePeriod.ContainsDate(date));
                if (personCont != null)
                {
                    // The new entry starts with value 0. It is placed in the matrix before any
                    // save, so GetBonus sees it even if a later save fails.
                    bonus = ts_evt.DataCache.GetDataNew<ts_DataBonusRosterData_C, ts_DataBonusRosterData>();
                    bonus.Date = date.ToDateTime();
                    bonus.Contract = personCont;
                    bonus.BonusType = bonusType;
                    bonus.BonusValue = 0;
                    m_data.SetData(date, bonusType, bonus);
                }
            }
            return bonus;
        }
	} // Class: PersonDayBonusMatrix
}

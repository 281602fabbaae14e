/*
 * Groups the role bonus fees of one activity, role and contract and totals chosen amounts across
 * them. Each sum can be limited to fees booked on a given set of time accounts, or can leave those
 * accounts out. The group also carries a cast note and a replacement flag for display.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.Forms.Plan
{
    public class RoleBonusDutyGroup
    {
        private readonly ts_DataActivity m_activity;
        private readonly ts_DataRole m_role;
        private readonly ts_DataContract m_contract;
        /// <summary>
        /// Stored by reference and never copied, so changes the caller makes to this list later
        /// show up in the sums. It must not be null, because LINQ's Where and Sum throw on a null
        /// source.
        /// </summary>
        private readonly List<IRoleBonusFee> m_roleBonuses;
        private readonly string m_castNote;
        private readonly bool m_isReplacement;

        public RoleBonusDutyGroup(ts_DataActivity activity, ts_DataRole role, ts_DataContract contract, List<IRoleBonusFee> roleBonuses, string castNote, bool isReplacement)
        {
            m_activity = activity;
            m_role = role;
            m_contract = contract;
            m_roleBonuses = roleBonuses;
            m_castNote = castNote;
            m_isReplacement = isReplacement;
        }

        public ts_DataActivity Activity => m_activity;
        public ts_DataRole Role => m_role;
        public ts_DataContract Contract => m_contract;
        public string CastNote => m_castNote;
        public bool IsReplacement => m_isReplacement;

        /// <summary>
        /// Adds day fees to net bonus values and leaves out sales tax, so it differs from
        /// GetTotalSum.
        /// </summary>
        public double GetSum(IEnumerable<ts_DataTimeAccount> accounts, bool exclude)
        {
            return GetDayFeeSum(accounts, exclude) + GetBonusValueSum(accounts, exclude);
        }

        public double GetDayFeeSum(IEnumerable<ts_DataTimeAccount> accounts, bool exclude)
        {
            return GetSumOfAccount(b => b.GetDayFee(), accounts, exclude);
        }

        public double GetSalesTaxSum(IEnumerable<ts_DataTimeAccount> accounts, bool exclude)
        {
            return GetSumOfAccount(b => b.GetSalesTaxValue(), accounts, exclude);
        }

        /// <summary>
        /// Gross bonus total: for fees with net values 100 and 50 and sales tax of 19 and 9.5, the
        /// result is 178.5.
        /// </summary>
        public double GetTotalSum(IEnumerable<ts_DataTimeAccount> accounts, bool exclude)
        {
            return GetSumOfAccount(b => b.GetSalesTaxValue() + b.GetBonusValue(), accounts, exclude);
        }

        public double GetBonusValueSum(IEnumerable<ts_DataTimeAccount> accounts, bool exclude)
        {
            return GetSumOfAccount(b => b.GetBonusValue(), accounts, exclude);
        }

        /// <summary>
        /// Applies the account filter, then adds up valueFunction over the fees that remain.
        /// </summary>
        private double GetSumOfAccount(Func<IRoleBonusFee, double> valueFunction, IEnumerable<ts_DataTimeAccount> accounts, bool exclude)
        {
            IEnumerable<IRoleBonusFee> bonuses = m_roleBonuses;
            // A null account set means no filter at all: every fee counts, even fees that have no
            // Account.
            if (accounts != null)
            {
                // Only the ids are compared, and duplicate ids collapse into a single entry. The
                // set is rebuilt on every call.
                var accountsLookup = accounts.Select(a => a.TimeAccountId).ToHashSet();

                if (exclude)
                {
                    // In both modes, fees without an Account are dropped whenever a filter is
                    // given. For example, with accounts {1} and exclude set, fees on account 2
                    // count but fees on account 1 or on no account do not. With an empty set,
                    // exclude keeps every fee that has an account, while include keeps none.
                    bonuses = bonuses.Where(b => b.Account != null && !accountsLookup.Contains(b.Account.TimeAccountId));
                }
                else
                {
                    bonuses = bonuses.Where(b => b.Account != null && accountsLookup.Contains(b.Account.TimeAccountId));
                }
            }

            // The filter runs lazily here, and an empty result sums to 0.
            return bonuses.Sum(valueFunction);
        }
    }
}

/*
 * Base for report formulas. It holds the per-day, per-week and monthly-sum results together with
 * the duty entries, periods, contract and time account that each formula uses. Subclasses override
 * ComputeZulagen to fill the result fields, and callers read them through the getters. It also
 * provides static helpers that check working-time cycles and apply time account filter rules.
 */
using System.Collections.Generic;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Perso.TimeAccountSettings;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Perso.Rapport
{
    public abstract partial class RapportFormeln
    {
        /// <summary>
        /// Both result arrays are returned by reference from their getters, so callers see and
        /// share the same instances.
        /// </summary>
        protected readonly RapportEntry[] m_ZulageProTag;
        protected readonly double[] m_ZulageProWoche;
        protected readonly int m_Wochen;
        protected RapportEntry m_ZulageMoSumme;
        protected readonly IDataDienstplanEintrag[] m_daten;
        protected readonly Zeitraum m_Zeitraum;
        /// <summary>
        /// This field is not readonly because subclasses may reassign it; the extra-time formula
        /// widens it to month end, for example.
        /// </summary>
        protected Zeitraum m_AbrZeitraum;
        protected readonly ts_DataContract m_contract;
        protected readonly ts_DataContractDepartment m_contractDeparment;
        protected readonly ts_DataPersoParameter m_parameter;
        protected readonly ts_DataTimeAccount m_zeitkonto;

        /// <summary>
        /// The base version does nothing and leaves the result fields as they are.
        /// </summary>
        public virtual void ComputeZulagen(Dictionary<string, object> dataCache) { }

        public RapportEntry[] GetZulageProTag()
        {
            return m_ZulageProTag;
        }

        public double[] GetZulageProWoche()
        {
            return m_ZulageProWoche;
        }

        public RapportEntry GetZulageSum()
        {
            return m_ZulageMoSumme;
        }

        public virtual double GetAdditionalMonthValue()
        {
            return 0;
        }

        public Zeitraum AccountingPeriod
        {
            get
            {
                return m_AbrZeitraum;
            }
        }

        /// <summary>
        /// Returns true when fewer days remain in the working-time cycle after the month start's
        /// offset than the month has days. For example, a 14-day model with offset 5 in a 31-day
        /// month gives 9 &lt; 31, so true.
        /// </summary>
        protected static bool IsWorkingTimePeriod(ts_DataWorkingTimeModel workingTimePeriod, int contractOffset, Zeitraum monthPeriod)
        {
            int offset = WorkingTimeModelTools.GetZyklusOffset(monthPeriod.Start, workingTimePeriod.WorkingTimeModelDays.Count, contractOffset);
            return workingTimePeriod.WorkingTimeModelDays.Count - offset < monthPeriod.NumDays;
        }

        /// <summary>
        /// An empty or null filter matches everything. Any excluded account that is present rejects
        /// the entry, even when an included account is present too. Otherwise any included account
        /// that is present accepts it. If include rules exist but none of their accounts are
        /// present, the entry is rejected.
        /// </summary>
        protected static bool IsTimeAccountFilterMatching([CanBeNull] List<TimeAccountFilterRule> timeAccountFilterRules, IDataDienstplanEintrag e)
        {
            // This overload ignores the bool argument of the callback.
            return IsTimeAccountFilterMatching(timeAccountFilterRules, (timeAccount, _) => e.ContainsTimeAccount(timeAccount));
        }

        protected static bool IsTimeAccountFilterMatching([CanBeNull] List<TimeAccountFilterRule> timeAccountFilterRules, System.Func<ts_DataTimeAccount, bool, bool> hasTimeAccountFunc)
        {
            if (timeAccountFilterRules == null || timeAccountFilterRules.Count == 0)
            {
                return true;
            }

            bool isMatching = false;
            bool isIncluded = false;
            foreach (var item in timeAccountFilterRules)
            {
                // A rule without a TimeAccount never counts as present, but an include rule of
                // that kind still sets isMatching.
                bool contains = item.TimeAccount != null && hasTimeAccountFunc(item.TimeAccount, true);
                if (item.Inclusion == Inclusion.Exclude && contains)
                {
                    return false;
                }

                if (item.Inclusion == Inclusion.Include)
                {
                    if (contains)
                    {
                        isIncluded = true;
                    }

                    isMatching = true;
                }
            }

            // Example: if the only rule includes a null account, isMatching is true and isIncluded
            // is false, so every entry is rejected.
            return isIncluded || !isMatching;
        }

        public virtual Zeitraum GetAccountingPeriod()
        {
            return this.AccountingPeriod;
        }
    }
}

using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>A set of holiday compensation rules a parameter set follows (table HolidayCompensationRuleSets).</summary>
    [ts_Table("HolidayCompensationRuleSetId", "HolidayCompensationRuleSets", "HolidayCompensationRuleSet")]
    public class ts_DataHolidayCompensationRuleSet : ts_DataBase
    {
        public int HolidayCompensationRuleSetId => Get<int>("HolidayCompensationRuleSetId");
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        /// <summary>Whether part-time contracts with variable working days get the average day of their week on a holiday (CompensationOnVariableWorkingDay).</summary>
        public bool UseAverageTimeForVariableWorkingDayPartTimeContracts { get => Get<bool>("CompensationOnVariableWorkingDay"); set => Set("CompensationOnVariableWorkingDay", value); }

        private IList<ts_DataHolidayCompensationRule> m_rules;
        public IList<ts_DataHolidayCompensationRule> Rules => m_rules ??= IsNew ? new List<ts_DataHolidayCompensationRule>()
            : new ts_DataHolidayCompensationRule_C(Connection ?? ts_evt.aktConnection, this).ToList();

        public override string ToString() => Name;
    }
}

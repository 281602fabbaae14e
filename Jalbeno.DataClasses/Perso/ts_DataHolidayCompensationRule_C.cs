/*
 * Collection of holiday compensation rules; the rule-set constructor filters on
 * HolidayCompensationRuleSetId with the set's key, which ts_DataHolidayCompensationRuleSet.Rules
 * uses to load a saved set's rules.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Perso
{
    public class ts_DataHolidayCompensationRule_C : ts_DataBase_C<ts_DataHolidayCompensationRule>
    {
        public ts_DataHolidayCompensationRule_C(TsDBA connection) : base(connection) { }
        public ts_DataHolidayCompensationRule_C(TsDBA connection, ts_DataHolidayCompensationRuleSet ruleSet) : base(connection, new ByColumn("HolidayCompensationRuleSetId", ruleSet.HolidayCompensationRuleSetId), null) { }
    }
}

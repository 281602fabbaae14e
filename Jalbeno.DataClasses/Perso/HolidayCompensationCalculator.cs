using System;
using System.Linq;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>The compensation of a holiday for a contract and a kind of shift, by the rule set of the contract's parameter set.</summary>
    public class HolidayCompensationCalculator
    {
        public HolidayCompensationCalculator(ts_DataHoliday holiday, ts_DataContract contract, ts_DataHolidayCompensationRule.ts_ShiftType shiftType)
        {
            var dayOfWeek = holiday.Date.DayOfWeek switch
            {
                DayOfWeek.Saturday => ts_DataHolidayCompensationRule.ts_DayOfWeekCategory.Samstag,
                DayOfWeek.Sunday => ts_DataHolidayCompensationRule.ts_DayOfWeekCategory.Sonntag,
                _ => ts_DataHolidayCompensationRule.ts_DayOfWeekCategory.Werktag,
            };
            HolidayCompensationRule = contract.ContractType?.PersoParameter?.HolidayCompensationRuleSet?.Rules
                .FirstOrDefault(n => n.HolidayCategory == holiday.HolidayCategory && n.DayOfWeekCategory == dayOfWeek && n.ShiftType == shiftType);
        }

        /// <summary>The rule that applies; null when the rule set has none for the holiday.</summary>
        public ts_DataHolidayCompensationRule HolidayCompensationRule { get; }

        /// <summary>
        /// The regular working minutes of the holiday: those the rule sets (with <paramref name="useRule"/>), else none
        /// (a holiday frees the day of its regular time).
        /// </summary>
        public int GetRegularHolidayWorkingTime(int regularWorkingTime, bool useRule)
            => useRule && int.TryParse(HolidayCompensationRule?.RegulareWorkingTimeRule, out var minutes) ? Math.Min(minutes, regularWorkingTime) : 0;
    }
}

/*
 * Matches DateTime values whose day of week is in the rule's DaysOfWeek; any other object yields
 * false. The rule lives in the base Rule and is read through TypedRule, which is null if Rule
 * holds another type.
 */
using System;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Security;
using Jalbeno.Core.Localization;
using Jalbeno.Framework.Conditions;
using Jalbeno.Framework.Converter;
using Jalbeno.Framework.Extensions;

namespace Jalbeno.Core.FieldConverter.Conditions
{
    public class DateTimeCondition : Condition
    {
        public DateTimeCondition()
        {
            TypedRule = new DateTimeConditionRule();
        }

        public override Func<object, bool> ObjectRuleFunc => a =>
        {
            if (!(a is DateTime dt))
            {
                return false;
            }
            return dt.DayOfWeek.EqualsAny(TypedRule.DaysOfWeek);
        };

        public DateTimeConditionRule TypedRule
        {
            get => Rule as DateTimeConditionRule;
            set => Rule = value;
        }
    }
}

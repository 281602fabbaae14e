/*
 * Applies the inherited weekday test to a MasterPlanData's BaseDate; any other object yields
 * false.
 */
using System;
using Jalbeno.Core.DataModel;
using Jalbeno.Core.FieldConverter.Conditions;
using Jalbeno.Framework.Conditions;

namespace Jalbeno.Core.FieldConverter.Conditions
{
    public class MasterPlanDataDateTimeCondition : DateTimeCondition
    {
        public override Func<object, bool> ObjectRuleFunc => a =>
        {
            if (!(a is MasterPlanData masterPlanData))
            {
                return false;
            }
            // base.ObjectRuleFunc returns the DateTimeCondition lambda, which then checks the
            // weekday of BaseDate.
            return base.ObjectRuleFunc(masterPlanData.BaseDate);
        };
    }
}

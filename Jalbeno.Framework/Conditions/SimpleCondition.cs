using System;

namespace Jalbeno.Framework.Conditions
{
    /// <summary>
    /// A condition without criteria: it matches every object, so its format, Hide and AlternateText always apply.
    /// </summary>
    [Serializable]
    public class SimpleCondition : Condition
    {
        public SimpleCondition()
        {
            Rule = new ConditionRule();
        }

        public override Func<object, bool> ObjectRuleFunc => _ => true;
    }
}

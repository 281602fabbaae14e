using System;
using System.Drawing;

namespace Jalbeno.Framework.Conditions
{
    /// <summary>
    /// A display condition of plan content: when its rule matches an object, the content is hidden or formatted
    /// (colours, font); AlternateText replaces the rule's search text.
    /// </summary>
    public interface ICondition
    {
        Func<object, bool> ObjectRuleFunc { get; }
        IConditionRule Rule { get; }
        bool Hide { get; }
        string AlternateText { get; }
        bool UseBackColor { get; }
        Color BackColor { get; }
        bool UseForeColor { get; }
        Color ForeColor { get; }
        FontInfo Font { get; }
    }
}

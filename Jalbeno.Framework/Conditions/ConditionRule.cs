using System;

namespace Jalbeno.Framework.Conditions
{
    /// <summary>
    /// The base of the serializable rules of conditions. SearchText is the part of a text that a condition's
    /// AlternateText replaces.
    /// </summary>
    [Serializable]
    public class ConditionRule : IConditionRule
    {
        public string SearchText { get; set; }
    }
}

namespace Jalbeno.Framework.Conditions
{
    /// <summary>
    /// The rule of a condition; SearchText is the text an alternate text replaces.
    /// </summary>
    public interface IConditionRule
    {
        string SearchText { get; }
    }
}

using System.ComponentModel;

namespace Jalbeno.DataClasses.Perso.DutyRosterPolicies
{
    /// <summary>How a rule compares a computed value (left) with the configured one (right).</summary>
    public enum ComparisonPredicate
    {
        [Description("=")] Equal,
        [Description("<>")] NotEqual,
        [Description("<")] LessThan,
        [Description("<=")] LessThanOrEqual,
        [Description(">")] GreaterThan,
        [Description(">=")] GreaterThanOrEqual
    }
}

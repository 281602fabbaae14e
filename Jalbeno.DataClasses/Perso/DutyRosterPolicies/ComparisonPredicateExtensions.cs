/*
 * Turns a ComparisonPredicate into a real comparison of two doubles, so a roster rule can test the
 * value it computed against the value it was configured with.
 */
using System;

namespace Jalbeno.DataClasses.Perso.DutyRosterPolicies
{
    /// <summary>
    /// Plain double operators decide each case, so Equal needs an exact match. A NaN on either side
    /// makes every case false except NotEqual. An enum value outside the six named ones throws.
    /// </summary>
    public static class ComparisonPredicateExtensions
    {
        /// <summary>Whether <paramref name="value"/> stands in the relation to <paramref name="comparisonValue"/>.</summary>
        public static bool Evaluate(this ComparisonPredicate predicate, double value, double comparisonValue) => predicate switch
        {
            ComparisonPredicate.Equal => value == comparisonValue,
            ComparisonPredicate.NotEqual => value != comparisonValue,
            ComparisonPredicate.LessThan => value < comparisonValue,
            ComparisonPredicate.LessThanOrEqual => value <= comparisonValue,
            ComparisonPredicate.GreaterThan => value > comparisonValue,
            ComparisonPredicate.GreaterThanOrEqual => value >= comparisonValue,
            _ => throw new ArgumentOutOfRangeException(nameof(predicate), predicate, null)
        };
    }
}

/*
 * Carries the findings of validating one production and turns them into a display mark and a
 * traffic-light status. Only the subscription, premiere and overlap counts feed the status;
 * PerformanceCount and OverlappingDetails do not.
 */
using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.Dispo.Activities;

public class ProductionValidationResult
{
    public ts_DataProduction Production { get; set; }
    public string SubscriptionSeenOn { get; set; }

    public bool? HasPremiereInFuture { get; set; }

    public string HasPremiereInFutureText
    {
        get
        {
            // A true value gives "X" and a false value gives an empty string, while null, meaning
            // not determined, gives "?".
            if (HasPremiereInFuture.HasValue)
            {
                return HasPremiereInFuture.Value ? "X" : string.Empty;
            }

            return "?";
        }
    }

    public int OverlappingActorsCount { get; set; }
    public int OverlappingLeadingTeamCount { get; set; }

    public int PerformanceCount { get; set; }

    public string OverlappingDetails { get; set; }

    public ValidationStatus Status
    {
        get
        {
            // The rules are checked in order and the first match wins, so any non-empty
            // SubscriptionSeenOn gives Red whatever the other values are.
            if (!string.IsNullOrEmpty(SubscriptionSeenOn))
            {
                return ValidationStatus.Red;
            }

            if (HasPremiereInFuture.HasValue)
            {
                if (HasPremiereInFuture.Value)
                {
                    return ValidationStatus.Red;
                }
            }

            if (OverlappingActorsCount > 0)
            {
                return ValidationStatus.Red;
            }

            // Example: an empty SubscriptionSeenOn, HasPremiereInFuture false, 0 overlapping
            // actors and 2 leading-team overlaps give Yellow.
            if (OverlappingLeadingTeamCount > 0)
            {
                return ValidationStatus.Yellow;
            }

            // An undetermined premiere with no other finding gives Yellow instead of Green.
            if (!HasPremiereInFuture.HasValue)
            {
                return ValidationStatus.Yellow;
            }

            return ValidationStatus.Green;
        }
    }

    public enum ValidationStatus
    {
        Green,
        Yellow,
        Red
    }
}

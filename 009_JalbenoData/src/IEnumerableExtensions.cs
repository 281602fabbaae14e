/*
 * Picks the earliest cast time whose reason orders before ActivityStart, or null if none does.
 */
using Jalbeno.Data.Models;

namespace Jalbeno.Data;

public static class IEnumerableExtensions
{
    public static Cast.CastTime? GetEarliestBeforeActivityStart(this IEnumerable<Cast.CastTime> value)
    {
        //Before activity start or unknown reason.
        return value.Where(n => n.Reason < CastTimeReason.ActivityStart)
            .MinBy(n => n.Time);
    }
}

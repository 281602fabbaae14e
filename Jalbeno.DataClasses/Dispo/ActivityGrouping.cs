/*
 * Lists the groupings an activity list offers; the two upper-case names are aliases carrying the
 * values of Production and SubscriptionsName.
 */
namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>How an activity list groups its activities.</summary>
    public enum ActivityGrouping
    {
        Production = 0,
        Stage = 1,
        StageGroup = 2,
        SubscriptionsName = 3,
        SubSubscriptionsName = 4,
        SubscriptionsSort = 5,
        Date = 6,
        Week = 7,
        Month = 8,
        DayOfWeek = 9,
        GROUP_PRODUCTION = Production,
        GROUP_SUBSCRIPTION = SubscriptionsName,
    }
}

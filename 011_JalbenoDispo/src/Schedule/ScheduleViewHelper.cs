/*
 * Turns the schedule view's filter choices and a date period into an ActivityFilter for querying
 * activities. The period becomes a Zeitraum and most selections are copied across one to one. The
 * criteria expression is processed into a string by ActivityTsSqlWhereGenerator.
 */
using DevExpress.Data.Filtering;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Dispo.Schedule
{
    public static class ScheduleViewHelper 
    {
        [NotNull]
        public static ActivityFilter GetActivityFilterBy([NotNull] ScheduleViewFilter filter, DatePeriod period)
        {
            // Start and End are converted to DateTime before they build the Zeitraum that bounds
            // the query.
            ActivityFilter activityFilter = new ActivityFilter(new Zeitraum(period.Start.ToDateTime(), period.End.ToDateTime()));

            // Production is assigned only when this flag is set; otherwise it keeps whatever the
            // new ActivityFilter holds.
            if (filter.OnlySoliRehearsals)
            {
                activityFilter.Production = ts_DataProduction_C.GetSoliRehearsalProduction();
            }
            activityFilter.OwnerGroups = filter.ProductionOwnerGroups;
            activityFilter.Categories = filter.ActivityTypes;
            activityFilter.Stages = filter.Stages;
            activityFilter.Genre = filter.Genres;
            activityFilter.Persons = filter.Persons;
            activityFilter.Status = filter.ActivityStatus;
            activityFilter.Variants = filter.ActivityVariants;
            activityFilter.Subscriptions = filter.Subscriptions;
            activityFilter.WithFreeSale = filter.WithFreeSale;
            activityFilter.Productions = filter.Productions;
            activityFilter.DaysOfWeek = filter.DaysOfWeek;
            activityFilter.ProductionSet = filter.ProductionSet;
            activityFilter.Tours = filter.Tours;
            activityFilter.ShowActivitiesWithoutRights = filter.ShowActivitiesWithoutRights;
            // The criteria operator is stored as text in FilterString, next to the list-based
            // filters.
            activityFilter.FilterString = new ActivityTsSqlWhereGenerator().Process(filter.CriteriaOperator);

            return activityFilter;
        }
    }
}

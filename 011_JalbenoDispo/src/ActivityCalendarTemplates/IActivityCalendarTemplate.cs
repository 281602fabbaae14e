/*
 * Defines an activity calendar template: a localized, non-null Name and Description for display,
 * and CreateNewActivityList, which configures a given non-null ts_DataActivityCalendar.
 */
using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Dispo.ActivityCalendarTemplates
{
    public interface IActivityCalendarTemplate
    {
        [LocalizationRequired, NotNull]
        string Name { get; }

        [LocalizationRequired, NotNull]
        string Description { get; }

        void CreateNewActivityList([NotNull] ts_DataActivityCalendar plan);
    }
}

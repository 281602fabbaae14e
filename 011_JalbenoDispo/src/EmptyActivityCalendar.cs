/*
 * Supplies an activity calendar template whose name and description come from resources and whose
 * CreateNewActivityList leaves the given plan unchanged.
 */
using Jalbeno.Dispo.Properties;
using Jalbeno.DataClasses.Plan;

namespace Jalbeno.Dispo
{
    public class EmptyActivityCalendar : IActivityCalendarTemplate
    {
        public string Name => Resources.EmptyActivityCalendar_Name;
        public string Description => Resources.EmptyActivityCalendar_Description;

        public void CreateNewActivityList(ts_DataActivityCalendar plan)
        {
        }
    }
}

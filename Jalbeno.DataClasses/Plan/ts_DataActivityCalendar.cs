namespace Jalbeno.DataClasses.Plan
{
    /// <summary>A calendar of activities, a day per cell.</summary>
    public class ts_DataActivityCalendar : ts_DataDayBasedActivityPlanBase
    {
        /// <summary>The calendar's settings; they are also its day-based settings.</summary>
        public ActivityCalendarSettings ActivityCalendarSettings
        {
            get => DayBasedActivityPlanSettings as ActivityCalendarSettings;
            set => DayBasedActivityPlanSettings = value;
        }

        protected override DayBasedActivityPlanSettings CreateSettings() => ReadSettings<ActivityCalendarSettings>();
    }
}

/*
 * A daily schedule template that, when applied, only turns on alphabetical ordering in the given
 * plan's settings; its name and description come from localized resources.
 */
using Jalbeno.DataClasses.Plan;

namespace Jalbeno.Dispo.DailyScheduleTemplates;
public class AlphabeticalDailyScheduleTemplate : IDailyScheduleTemplate
{
    public string Name => Properties.Resources.AlphabeticalDailyScheduleTemplate_Name;

    public string Description => Properties.Resources.AlphabeticalDailyScheduleTemplate_Description;

    public void ConfigureSchedule(ts_DataDailySchedule plan)
    {
        plan.DailyScheduleSettings.IsAlphabetical = true;
    }
}

/*
 * An IDailyScheduleTemplate that supplies only its name and description from the resources.
 * ConfigureSchedule leaves the schedule passed to it unchanged, so none of its settings or layouts
 * are set here.
 */
using Jalbeno.DataClasses.Plan;

namespace Jalbeno.Dispo.DailyScheduleTemplates
{
    public class EmptyDailyScheduleTemplate 
        : IDailyScheduleTemplate
    {
        /// <inheritdoc />
        public string Name
        {
            get { return Properties.Resources.EmptyDailyScheduleTemplate_Name; }
        }


        /// <inheritdoc />
        public string Description
        {
            get { return Properties.Resources.EmptyDailyScheduleTemplate_Description; }
        }
        

        /// <inheritdoc />
        public void ConfigureSchedule(ts_DataDailySchedule plan)
        {
            // Nothing to do here...
        }
    }
}

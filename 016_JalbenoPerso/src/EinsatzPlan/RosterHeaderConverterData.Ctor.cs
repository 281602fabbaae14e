using System.Collections.Generic;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Interfaces;
using Jalbeno.DataClasses.Perso;

namespace Jalbeno.Perso.EinsatzPlan
{
    // The half of RosterHeaderConverterData the first commit lacks: the constructor the duty roster print calls.
    public partial class RosterHeaderConverterData
    {
        /// <summary>The activity with the department, season, what the department noted on it and its tasks.</summary>
        public RosterHeaderConverterData(ts_DataActivity activity, ts_DataDepartment department, ts_DataSeason? season,
            ts_DataActivityDepartmentData activityDepartmentInformation, IEnumerable<ITaskInformation> taskInformations)
        {
            Activity = activity;
            Department = department;
            Season = season;
            ActivityDepartmentInformation = activityDepartmentInformation;
            TaskInformations = taskInformations;
        }
    }
}

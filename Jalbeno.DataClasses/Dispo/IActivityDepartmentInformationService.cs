using System.Collections.Generic;
using Jalbeno.DataClasses.Perso;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>Per-department information on activities (how many shifts an activity counts for, ...).</summary>
    public interface IActivityDepartmentInformationService
    {
        /// <summary>Reads the information of these activities in one go.</summary>
        void FillData(IEnumerable<ts_DataActivity> activities);

        /// <summary>The shifts the activity counts for in the department.</summary>
        double GetShiftCount(ts_DataActivity activity, ts_DataDepartment department);

        /// <summary>Whether the activity is paid for the department (a cancelled one only when the department marked it so).</summary>
        bool GetActivityPayLiable(ts_DataActivity activity, ts_DataDepartment department);

        /// <summary>The activity as the department sees it (its note, colours and shift count).</summary>
        ActivityDepartmentInformation GetDepartmentInformation(ts_DataActivity activity, ts_DataDepartment department);
    }
}

using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Perso;

namespace Jalbeno.DataClasses.Formulas.Formulas
{
    /// <summary>
    /// Counts casts as services: by <see cref="CastCountType.Department"/> each activity counts with the shifts it is
    /// worth in <see cref="Department"/> (once without a department); by any other count type each activity once.
    /// Several casts of one activity count once.
    /// </summary>
    public class CastFormulaTools
    {
        public CastFormulaTools(IActivityDepartmentInformationService departmentInformationService)
        {
            DepartmentInformationService = departmentInformationService;
        }

        public IActivityDepartmentInformationService DepartmentInformationService { get; }
        public CastCountType CountType { get; set; } = CastCountType.Department;
        public ts_DataDepartment Department { get; set; }

        public double Count(IEnumerable<ts_DataCast> casts)
        {
            var activities = casts.Where(n => n?.Activity != null).Select(n => n.Activity).Distinct().ToList();
            if (CountType != CastCountType.Department || Department == null || DepartmentInformationService == null)
                return activities.Count;
            DepartmentInformationService.FillData(activities);
            return activities.Sum(n => DepartmentInformationService.GetShiftCount(n, Department));
        }
    }
}

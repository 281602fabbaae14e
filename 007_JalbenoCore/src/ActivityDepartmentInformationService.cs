using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core
{
    /// <summary>
    /// What departments record for activities (ActivityDepartmentData): shift counts and whether a cancelled activity is
    /// still paid. FillData loads the records of the activities once; later questions are answered from them.
    /// </summary>
    public class ActivityDepartmentInformationService : IActivityDepartmentInformationService
    {
        private readonly ProductionDepartmentInformationService m_productionDepartmentInformationService;
        private readonly Dictionary<int, IList<ts_DataActivityDepartmentData>> m_dataByActivity = new Dictionary<int, IList<ts_DataActivityDepartmentData>>();

        public ActivityDepartmentInformationService([NotNull] ProductionDepartmentInformationService productionDepartmentInformationService)
        {
            m_productionDepartmentInformationService = productionDepartmentInformationService ?? throw new ArgumentNullException(nameof(productionDepartmentInformationService));
        }

        public void FillData(IEnumerable<ts_DataActivity> activities)
        {
            foreach (var activity in activities.Where(a => a != null && !m_dataByActivity.ContainsKey(a.ActivityId)))
            {
                m_dataByActivity[activity.ActivityId] = new ts_DataActivityDepartmentData_C(ts_evt.aktConnection, activity.ActivityId);
            }
        }

        /// <summary>The department's shift count for the activity; one shift when it recorded none.</summary>
        public double GetShiftCount(ts_DataActivity activity, ts_DataDepartment department) => GetData(activity, department)?.ShiftCount ?? 1;

        /// <summary>
        /// Whether the activity is paid for the department: always when it takes place, when cancelled only if the
        /// department marked it pay-liable.
        /// </summary>
        public bool GetActivityPayLiable([NotNull] ts_DataActivity activity, [CanBeNull] ts_DataDepartment department)
        {
            if (!activity.IsCanceled) return true;
            return GetData(activity, department)?.IsCanceledActivityPayLiable ?? false;
        }

        /// <summary>The activity as the department sees it, over the department's recorded data (none without a department).</summary>
        public ActivityDepartmentInformation GetDepartmentInformation([NotNull] ts_DataActivity activity, [NotNull] ts_DataDepartment department)
            => new ActivityDepartmentInformation(new Lazy<IActivityDepartmentInformationService>(() => this), activity, department, GetData(activity, department));

        [CanBeNull]
        private ts_DataActivityDepartmentData GetData(ts_DataActivity activity, [CanBeNull] ts_DataDepartment department)
        {
            if (department == null) return null;
            if (!m_dataByActivity.ContainsKey(activity.ActivityId)) FillData(new[] { activity });
            return m_dataByActivity[activity.ActivityId].FirstOrDefault(d => d.DepartmentId == department.DepartmentId);
        }
    }
}

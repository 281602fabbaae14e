using System.Collections.Generic;
using System.Data;
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Plan
{
    /// <summary>Plan layouts, each read into the class of its kind.</summary>
    public class ts_DataPlanLayout_C : ts_DataBase_C<ts_DataPlanLayout>
    {
        public ts_DataPlanLayout_C(TsDBA connection) : base(connection) { }
        public ts_DataPlanLayout_C(TsDBA connection, int planLayoutId) : base(connection, planLayoutId) { }
        public ts_DataPlanLayout_C(TsDBA connection, IEnumerable<int> planLayoutIds) : base(connection, planLayoutIds) { }

        protected override ts_DataPlanLayout Create(IDataRecord record)
        {
            var i = record.GetOrdinal("PlanArtId");
            return (record.IsDBNull(i) ? 0 : (ts_DataPlanLayout.PlanLayoutType)System.Convert.ToInt32(record.GetValue(i))) switch
            {
                ts_DataPlanLayout.PlanLayoutType.MaterPlan => new ts_DataMasterPlan(),
                ts_DataPlanLayout.PlanLayoutType.ActivityList or ts_DataPlanLayout.PlanLayoutType.ActivityCalender => new ts_DataActivityPlan(),
                ts_DataPlanLayout.PlanLayoutType.DailySchedule => new ts_DataDailySchedule(),
                _ => new ts_DataPlanLayout(),
            };
        }
    }
}

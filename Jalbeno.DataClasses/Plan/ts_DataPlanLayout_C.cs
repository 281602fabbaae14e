/*
 * Loads plan layouts and creates new ones, giving each row the subclass that its kind (PlanArtId)
 * maps to. The base collection reads rows through the overridden Create(IDataRecord), which hands
 * the kind to the static kind switch, and GetNew uses the same switch for new layouts. KindFilter
 * limits a query to a set of kinds and, when a name is given, to that name.
 */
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

        /// <summary>The layouts of the given kinds.</summary>
        public ts_DataPlanLayout_C(TsDBA connection, IEnumerable<ts_DataPlanLayout.PlanLayoutType> planLayoutTypes)
            : base(connection, new KindFilter(planLayoutTypes, null), null) { }

        /// <summary>The layouts of one kind with the given name.</summary>
        public ts_DataPlanLayout_C(TsDBA connection, ts_DataPlanLayout.PlanLayoutType planLayoutType, string name)
            : base(connection, new KindFilter(new[] { planLayoutType }, name), null) { }

        protected override ts_DataPlanLayout Create(IDataRecord record)
        {
            var i = record.GetOrdinal("PlanArtId");
            // A NULL kind becomes 0, which no enum member has, so such rows fall to the default
            // case and are read as plain ts_DataPlanLayout; Convert.ToInt32 takes the stored
            // number in whatever numeric type the record returns.
            return Create(record.IsDBNull(i) ? 0 : (ts_DataPlanLayout.PlanLayoutType)System.Convert.ToInt32(record.GetValue(i)));
        }

        /// <summary>A new layout of the given kind, in the class of its kind.</summary>
        public ts_DataPlanLayout GetNew(ts_DataPlanLayout.PlanLayoutType planLayoutType)
        {
            var item = Create(planLayoutType);
            item.Connection = Connection;
            // The kind is stored as well as implied by the class, so that reading the saved row
            // back through Create(IDataRecord) picks the same class again.
            item.PlanArtId = planLayoutType;
            Add(item);
            return item;
        }

        /// <summary>
        /// Several kinds share one class, e.g. Cast and Props both give ts_DataActivityPlan;
        /// ProductionPlanExtended, ResourcePlan and EmployeePlan have no case and get the base
        /// class.
        /// </summary>
        private static ts_DataPlanLayout Create(ts_DataPlanLayout.PlanLayoutType planLayoutType) => planLayoutType switch
        {
            ts_DataPlanLayout.PlanLayoutType.MaterPlan => new ts_DataMasterPlan(),
            ts_DataPlanLayout.PlanLayoutType.ActivityCalender => new ts_DataActivityCalendar(),
            ts_DataPlanLayout.PlanLayoutType.ProductionPlan => new ts_DataProductionPlan(),
            ts_DataPlanLayout.PlanLayoutType.ActivityList or ts_DataPlanLayout.PlanLayoutType.Cast or ts_DataPlanLayout.PlanLayoutType.DayProgram
                or ts_DataPlanLayout.PlanLayoutType.RolePlan or ts_DataPlanLayout.PlanLayoutType.Props
                or ts_DataPlanLayout.PlanLayoutType.ShortProgramList => new ts_DataActivityPlan(),
            ts_DataPlanLayout.PlanLayoutType.DailySchedule or ts_DataPlanLayout.PlanLayoutType.DailyScheduleEvents
                or ts_DataPlanLayout.PlanLayoutType.DailyNotesBySeason => new ts_DataDailySchedule(),
            ts_DataPlanLayout.PlanLayoutType.PersonReport => new ts_DataPersonReport(),
            ts_DataPlanLayout.PlanLayoutType.AddressPlan => new ts_DataAddressPlan(),
            ts_DataPlanLayout.PlanLayoutType.DispoActivityCastPlan => new ActivityCastPlan.ts_DataDispoActivityCastPlan(),
            ts_DataPlanLayout.PlanLayoutType.CastAllocationStatus => new CastAndPersStatusPlan.ts_DataCastAndPersStatusPlan(),
            _ => new ts_DataPlanLayout(),
        };

        private sealed class KindFilter : ts_DataFilter
        {
            private readonly IEnumerable<ts_DataPlanLayout.PlanLayoutType> m_kinds;
            private readonly string m_name;
            public KindFilter(IEnumerable<ts_DataPlanLayout.PlanLayoutType> kinds, string name) { m_kinds = kinds; m_name = name; }
            protected internal override void Apply(ts_Query query)
            {
                // The kinds form an IN condition on PlanArtId; the name is matched exactly and
                // only when it is not null, which the kinds-only constructor uses to skip it.
                query.In("PlanArtId", m_kinds);
                if (m_name != null) query.Equal("Name", m_name);
            }
        }
    }
}

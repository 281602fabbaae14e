using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Perso.PersBedarf
{
    public class ts_DataCountDown_C : ts_DataBase_C<ts_DataCountDown>
    {
        public ts_DataCountDown_C(TsDBA connection) : base(connection) { }
        public ts_DataCountDown_C(TsDBA connection, int countDownId) : base(connection, countDownId) { }

        /// <summary>
        /// The countdowns of a production (all when null), for an activity type (all when null) and of a countdown type;
        /// with addPerformanceRow a row standing for the performance itself (not stored) is added.
        /// </summary>
        public ts_DataCountDown_C(TsDBA connection, Dispo.ts_DataProduction production, Dispo.ts_DataActivityType activityType, Dispo.ts_DataCountDownType countDownType, bool addPerformanceRow)
            : base(connection, new CatalogFilter(production?.ProductionId, activityType?.ActivityTypeId, countDownType?.CountDownTypeId), null)
        {
            if (addPerformanceRow)
            {
                var row = GetNew();
                row.IsPerformance = true;
                if (production != null) row.ProductionId = production.ProductionId;
                if (countDownType != null) row.CountDownTypeId = countDownType.CountDownTypeId;
                row.ForActivityTypeId = activityType?.ActivityTypeId;
            }
        }

        /// <summary>The current user's right on the countdown catalog: the highest right of its groups on job rights (write for dbo).</summary>
        public static Security.GroupRight GetRight()
        {
            var user = Global.ts_evt.Security.User;
            if (user.IsDbo) return Security.GroupRight.Write;
            return System.Linq.Enumerable.Aggregate(user.UserGroups, Security.GroupRight.NoRight,
                (right, n) => n.PermissionArea == Security.ts_DataPermission.ts_PermissionArea.JobRights && n.HasWritePermission > right ? n.HasWritePermission : right);
        }

        private sealed class CatalogFilter : ts_DataFilter
        {
            private readonly int? m_productionId, m_activityTypeId, m_countDownTypeId;
            public CatalogFilter(int? productionId, int? activityTypeId, int? countDownTypeId)
            {
                m_productionId = productionId;
                m_activityTypeId = activityTypeId;
                m_countDownTypeId = countDownTypeId;
            }

            protected internal override void Apply(ts_Query q)
            {
                if (m_productionId != null) q.Equal("ProductionId", m_productionId);
                if (m_activityTypeId != null) q.Equal("ForActivityTypeId", m_activityTypeId);
                if (m_countDownTypeId != null) q.Equal("CountDownTypeId", m_countDownTypeId);
            }
        }
    }
}

/*
 * Gives the generic base for salary-level rate rows three constructors: by connection, by
 * connection and key, or by salary level, which narrows the query through a private filter on that
 * level's key.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Personal
{
    public class ts_DataSalaryLevelData_C : ts_DataBase_C<ts_DataSalaryLevelData>
    {
        public ts_DataSalaryLevelData_C(TsDBA connection) : base(connection) { }
        public ts_DataSalaryLevelData_C(TsDBA connection, int id) : base(connection, id) { }

        /// <summary>The rates of a salary level, in the order of their start (open starts first).</summary>
        public ts_DataSalaryLevelData_C(TsDBA connection, ts_DataSalaryLevel level) : base(connection, new LevelFilter(level.SalaryLevelId), null) { }

        private sealed class LevelFilter : ts_DataFilter
        {
            private readonly int m_id;
            public LevelFilter(int id) { m_id = id; }
            protected internal override void Apply(ts_Query q)
            {
                q.Equal("SalaryLevelId", m_id);
                // Rates without a ValidFrom sort ahead of dated ones, and SalaryLevelDataId breaks
                // ties so rates with equal starts keep a fixed order.
                q.OrderBy = $"{q.C("ValidFrom")} NULLS FIRST, {q.C("SalaryLevelDataId")}";
            }
        }
    }
}

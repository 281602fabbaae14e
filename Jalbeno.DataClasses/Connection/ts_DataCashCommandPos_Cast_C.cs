/*
 * A collection of position-to-cast links, selected by cast ids, by casts or, through ByPositions,
 * by position ids; its InFilter is also used by the position and contract date collections.
 */
using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.DataClasses.Connection
{
    public class ts_DataCashCommandPos_Cast_C : ts_DataBase_C<ts_DataCashCommandPos_Cast>
    {
        public ts_DataCashCommandPos_Cast_C(TsDBA connection) : base(connection, false) { }

        /// <summary>The position links of the given casts.</summary>
        public ts_DataCashCommandPos_Cast_C(TsDBA connection, IEnumerable<int> castIds) : base(connection, new InFilter("CastId", castIds), null) { }

        /// <summary>The position links of the given casts.</summary>
        public ts_DataCashCommandPos_Cast_C(TsDBA connection, IEnumerable<Dispo.ts_DataCast> casts) : this(connection, casts.Select(c => c.CastId).ToList()) { }

        /// <summary>The casts of the given positions.</summary>
        public static ts_DataCashCommandPos_Cast_C ByPositions(TsDBA connection, IEnumerable<int> positionIds) => new ts_DataCashCommandPos_Cast_C(connection, new InFilter("CashCommandPosId", positionIds));

        /// <summary>
        /// Takes a ready filter, so ByPositions can select by position id without clashing with the
        /// public constructor that takes cast ids.
        /// </summary>
        private ts_DataCashCommandPos_Cast_C(TsDBA connection, ts_DataFilter filter) : base(connection, filter, null) { }

        internal sealed class InFilter : ts_DataFilter
        {
            private readonly string m_column;
            private readonly int[] m_ids;
            /// <summary>
            /// Duplicate ids are removed before the query is built.
            /// </summary>
            public InFilter(string column, IEnumerable<int> ids) { m_column = column; m_ids = ids.Distinct().ToArray(); }
            protected internal override void Apply(ts_Query query) => query.In(m_column, m_ids);
        }
    }
}

/*
 * A collection of payment order positions, read all, by a single id or by the ids of their orders.
 * The static helpers read the related links for many positions with one query each instead of one
 * query per position.
 */
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Connection;
using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.CashCommand
{
    public class ts_DataCashCommandPos_C : ts_DataBase_C<ts_DataCashCommandPos>
    {
        public ts_DataCashCommandPos_C(TsDBA connection) : base(connection, false) { }
        public ts_DataCashCommandPos_C(TsDBA connection, int id) : base(connection, id) { }

        /// <summary>The positions of the given payment orders.</summary>
        public ts_DataCashCommandPos_C(TsDBA connection, IEnumerable<int> cashCommandIds)
            : base(connection, new ts_DataCashCommandPos_Cast_C.InFilter("CashCommandId", cashCommandIds), null) { }

        /// <summary>Reads the casts of all given positions in one query and hands each position its own.</summary>
        public static void LoadPositionCast(IList<ts_DataCashCommandPos> positions)
        {
            // New positions have no stored casts and keep their own lists.
            var saved = positions.Where(n => !n.IsNew).ToList();
            if (saved.Count == 0) return;
            // One query for all positions, over the first position's connection; ToLookup groups
            // the links by position.
            var casts = ts_DataCashCommandPos_Cast_C.ByPositions(saved[0].Connection ?? ts_evt.aktConnection, saved.Select(n => n.CashCommandPosId)).ToLookup(n => n.CashCommandPosId);
            // A position with no links gets an empty list from the lookup.
            foreach (var position in saved) position.Casts = casts[position.CashCommandPosId].ToList();
        }

        internal static ts_DataCashCommandPos_ContractDate_C LoadContractDates(TsDBA connection, IEnumerable<int> positionIds)
            => new ContractDates(connection, positionIds);

        private sealed class ContractDates : ts_DataCashCommandPos_ContractDate_C
        {
            /// <summary>
            /// Reads the links filtered by position id; InFilter drops duplicate ids.
            /// </summary>
            public ContractDates(TsDBA connection, IEnumerable<int> positionIds) : base(connection)
                => Load(new ts_DataCashCommandPos_Cast_C.InFilter("CashCommandPosId", positionIds));
        }
    }
}

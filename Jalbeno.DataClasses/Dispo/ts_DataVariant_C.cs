/*
 * Typed collection of schedule variants. GetMasterVariant reads the cached master-data list of
 * variants and returns the first one flagged IsMaster, or null when none is flagged.
 */
using System.Linq;
using Jalbeno.DataClasses.Connection;
using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Dispo
{
    public class ts_DataVariant_C : ts_DataBase_C<ts_DataVariant>
    {
        public ts_DataVariant_C(TsDBA connection) : base(connection) { }
        public ts_DataVariant_C(TsDBA connection, int id) : base(connection, id) { }

        /// <summary>The master schedule.</summary>
        public static ts_DataVariant GetMasterVariant()
            => ts_evt.DataCache.GetMasterDataList<ts_DataVariant_C, ts_DataVariant>().FirstOrDefault(v => v.IsMaster);
    }
}

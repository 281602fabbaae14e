using Jalbeno.DataClasses.Connection;
using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Perso
{
    public class ts_DataRosterType_C : ts_DataBase_C<ts_DataRosterType>
    {
        /// <summary>The key of the work plan, the roster type the duties are planned in.</summary>
        public const int ArbeitsplanId = 0;

        /// <summary>The kinds of roster (DutyRosterTypeCategory); the tree gives no values for them, these are chosen here.</summary>
        public enum eNamedArt : byte
        {
            Arbeitsplan = 0,
            Sollplan = 1,
            /// <summary>A shift day plan (Einsatzschichtplan).</summary>
            ES = 2,
        }

        public ts_DataRosterType_C(TsDBA connection) : base(connection) { }
        public ts_DataRosterType_C(TsDBA connection, int dutyRosterTypeId) : base(connection, dutyRosterTypeId) { }

        /// <summary>The work plan (Arbeitsplan); null when the table has no such row.</summary>
        public static ts_DataRosterType GetArbeitsplan()
            => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataRosterType_C, ts_DataRosterType>(ArbeitsplanId);

        /// <summary>The debit plan (Sollplan): the roster type of the first rank among the debit plans; null when there is none.</summary>
        public static ts_DataRosterType GetSollplan()
            => System.Linq.Enumerable.FirstOrDefault(System.Linq.Enumerable.OrderBy(System.Linq.Enumerable.Where(
                ts_evt.DataCache.GetMasterDataList<ts_DataRosterType_C, ts_DataRosterType>(), n => n.DutyRosterEntryTypeRank.HasValue), n => n.DutyRosterEntryTypeRank));
    }
}

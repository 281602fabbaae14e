using Jalbeno.DataClasses.Connection;
using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Perso
{
    public class ts_DataRosterType_C : ts_DataBase_C<ts_DataRosterType>
    {
        /// <summary>The key of the work plan, the roster type the duties are planned in.</summary>
        public const int ArbeitsplanId = 0;

        public ts_DataRosterType_C(TsDBA connection) : base(connection) { }
        public ts_DataRosterType_C(TsDBA connection, int dutyRosterTypeId) : base(connection, dutyRosterTypeId) { }

        /// <summary>The work plan (Arbeitsplan); null when the table has no such row.</summary>
        public static ts_DataRosterType GetArbeitsplan()
            => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataRosterType_C, ts_DataRosterType>(ArbeitsplanId);
    }
}

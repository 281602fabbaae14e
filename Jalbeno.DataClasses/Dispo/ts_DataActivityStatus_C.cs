/*
 * Collection of ActivityStatus rows, with static helpers that pick a default status for each
 * status kind from the cached master-data list. Each helper orders that list by Sort and takes the
 * first status of its kind.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Dispo
{
    public class ts_DataActivityStatus_C : ts_DataBase_C<ts_DataActivityStatus>
    {
        public ts_DataActivityStatus_C(TsDBA connection) : base(connection) { }
        public ts_DataActivityStatus_C(TsDBA connection, int id) : base(connection, id) { }

        /// <summary>The first status (by sort) of the kind; null when there is none.</summary>
        private static ts_DataActivityStatus GetDefaultStatus(Jalbeno.DataTypes.Enums.ts_AuffStatus status)
            => System.Linq.Enumerable.FirstOrDefault(System.Linq.Enumerable.OrderBy(
                Global.ts_evt.DataCache.GetMasterDataList<ts_DataActivityStatus_C, ts_DataActivityStatus>(), n => n.Sort), n => n.Status == status);

        /// <summary>
        /// For example, two normal statuses with Sort 5 and 2 give the one with Sort 2, and no
        /// status of the kind gives null. Equal Sort values keep the list's order.
        /// </summary>
        public static ts_DataActivityStatus GetDefaultNormalStatus() => GetDefaultStatus(Jalbeno.DataTypes.Enums.ts_AuffStatus.normal);
        public static ts_DataActivityStatus GetDefaultCancelStatus() => GetDefaultStatus(Jalbeno.DataTypes.Enums.ts_AuffStatus.canceled);
        public static ts_DataActivityStatus GetDefaultOptionalStatus() => GetDefaultStatus(Jalbeno.DataTypes.Enums.ts_AuffStatus.optional);
        public static ts_DataActivityStatus GetDefaultRequestStatus() => GetDefaultStatus(Jalbeno.DataTypes.Enums.ts_AuffStatus.request);
        public static ts_DataActivityStatus GetDefaultUnconfirmedStatus() => GetDefaultStatus(Jalbeno.DataTypes.Enums.ts_AuffStatus.unconfirmed);
    }
}

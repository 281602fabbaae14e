using Jalbeno.DataClasses.Connection;
using Jalbeno.DataClasses.Security;

namespace Jalbeno.DataClasses.Dispo
{
    public class ts_DataActivityType_C : ts_DataBase_C<ts_DataActivityType>
    {
        public ts_DataActivityType_C(TsDBA connection) : base(connection) { }
        public ts_DataActivityType_C(TsDBA connection, int id) : base(connection, id) { }

        /// <summary>The base selections of activity types a filter can ask for.</summary>
        public enum ts_BaseCategorys
        {
            /// <summary>All types.</summary>
            Dispo = 0,
            /// <summary>Types persons are cast in: rehearsals and performances (no technical jobs, no work processes).</summary>
            Cast = 1,
            /// <summary>Types played before an audience: public rehearsals and performances.</summary>
            Stage = 2,
            /// <summary>Performances.</summary>
            Performance = 3,
            /// <summary>Rehearsals and performances.</summary>
            Both = 4,
            /// <summary>The types of the production work persons are cast in (as Cast).</summary>
            Erzeugung = Cast,
            Performances = Performance
        }

        /// <summary>Whether the type belongs to the base selection.</summary>
        public static bool IsInBaseCategory(ts_DataActivityType type, ts_BaseCategorys baseCategory)
        {
            var c = (int)type.Category;
            var rehearsalOrPerformance = c >= (int)Jalbeno.DataTypes.Enums.ActivityTypeCategory.SoloRehearsal && !(c >= (int)Jalbeno.DataTypes.Enums.ActivityTypeCategory.TechnicalJob && c < (int)Jalbeno.DataTypes.Enums.ActivityTypeCategory.MiscRehearsal);
            switch (baseCategory)
            {
                case ts_BaseCategorys.Cast:
                case ts_BaseCategorys.Both: return rehearsalOrPerformance;
                case ts_BaseCategorys.Stage: return type.IsPublic;
                case ts_BaseCategorys.Performance: return type.IsPerformance;
                default: return true;
            }
        }

        /// <summary>The keys of the types of the base selection.</summary>
        public static System.Collections.Generic.List<int> GetTypeIds(ts_BaseCategorys baseCategory)
            => System.Linq.Enumerable.ToList(System.Linq.Enumerable.Select(System.Linq.Enumerable.Where(
                Global.ts_evt.DataCache.GetMasterDataList<ts_DataActivityType_C, ts_DataActivityType>(), n => IsInBaseCategory(n, baseCategory)), n => n.ActivityTypeId));
    }
}

using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Security
{
    public class ts_DataOwnerGroup_C : ts_DataBase_C<ts_DataOwnerGroup>
    {
        public ts_DataOwnerGroup_C(TsDBA connection) : base(connection) { }
        public ts_DataOwnerGroup_C(TsDBA connection, int ownerGroupId) : base(connection, ownerGroupId) { }
        /// <summary>All owner groups (withAll), or only those of the artistic modules (scheduling, orchestra).</summary>
        public ts_DataOwnerGroup_C(TsDBA connection, bool withAll)
            : base(connection, withAll ? null : new ArtisticGroups(), null) { }

        private sealed class ArtisticGroups : ts_DataFilter
        {
            protected internal override void Apply(ts_Query q) => q.In("Modul", new[] { (short)ts_Module.Dispo, (short)ts_Module.OrchesterMitHrTimePlan });
        }

        /// <summary>The owner groups of the name (compared without regard to case).</summary>
        public static System.Collections.Generic.IList<ts_DataOwnerGroup> GetGroupsByName(string name)
            => System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(Global.ts_evt.DataCache.GetMasterDataList<ts_DataOwnerGroup_C, ts_DataOwnerGroup>(),
                n => string.Equals(n.Name, name, System.StringComparison.OrdinalIgnoreCase)));
    }
}

namespace Jalbeno.DataClasses.Security
{
    /// <summary>An owner group (table OwnerGroups): the unit rights are granted on.</summary>
    [ts_Table("OwnerGroupId", "OwnerGroups", "OwnerGroup")]
    public class ts_DataOwnerGroup : ts_DataBase
    {
        public int OwnerGroupId => Get<int>("OwnerGroupId");
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        public string Description { get => Get<string>("Description"); set => Set("Description", value); }
        public short Sort { get => Get<short>("Sort"); set => Set("Sort", value); }
        public ts_Module Modul { get => Get<ts_Module>("Modul"); set => Set("Modul", (short)value); }
        /// <summary>The basic casts of the group's roles are kept per season (OwnerGroups.BasicCastPerSeason).</summary>
        public bool BasicCastPerSeason { get => Get<bool>("BasicCastPerSeason"); set => Set("BasicCastPerSeason", value); }
        public bool IsArtistic => Modul is ts_Module.Dispo or ts_Module.OrchesterMitHrTimePlan;

        public override string ToString() => Name;

        /// <summary>The first owner group of the jobs' module (by sort) in which the current user may write jobs; null when none.</summary>
        public static ts_DataOwnerGroup VelmetraPersoFirstWriteRole => System.Linq.Enumerable.FirstOrDefault(System.Linq.Enumerable.OrderBy(
            Global.ts_evt.DataCache.GetMasterDataList<ts_DataOwnerGroup_C, ts_DataOwnerGroup>(), n => n.Sort),
            n => n.Modul == ts_Module.Outdoor && Global.ts_evt.Security.User.RightInGroup(n, ts_DataPermission.ts_PermissionArea.Jobs) == GroupRight.Write);

        /// <summary>The modules of the artistic owner groups.</summary>
        public static ts_Module ArtisticModules => ts_Module.Dispo | ts_Module.OrchesterMitHrTimePlan;
        public int? MainOwnerGroupId { get => Get<int?>("MainOwnerGroupId"); set => Set("MainOwnerGroupId", value); }
        /// <summary>The same group, or one of the two is the other's main group.</summary>
        public bool EqualsGroupOrMainGroup(ts_DataOwnerGroup other)
            => other != null && (other.OwnerGroupId == OwnerGroupId || MainOwnerGroupId == other.OwnerGroupId || other.MainOwnerGroupId == OwnerGroupId);

        /// <summary>The status new activities of the group's productions get.</summary>
        public Dispo.ts_DataActivityStatus DefaultActivityStatus
            => Global.ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<Dispo.ts_DataActivityStatus_C, Dispo.ts_DataActivityStatus>(Get<int>("DefaultActivityStatusId"));
    }
}

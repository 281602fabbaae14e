using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Security;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>A role of a production (table Roles).</summary>
    [ts_Table("RoleId", "Roles", "Role")]
    public class ts_DataRole : ts_DataBase
    {
        public int RoleId => Get<int>("RoleId");
        /// <summary>The basic casts (first casts and understudies) of the role.</summary>
        private IList<ts_DataBasicCast> m_basicCast;
        public IList<ts_DataBasicCast> BasicCast { get => m_basicCast ?? (IsNew ? new List<ts_DataBasicCast>()
            : new ts_DataBasicCast_C(Connection ?? ts_evt.aktConnection, new BasicCastFilter { Role = this })); set => m_basicCast = value; }
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        public string ShortName { get => Get<string>("ShortName"); set => Set("ShortName", value); }
        public int ProductionId { get => Get<int>("ProductionId"); set => Set("ProductionId", value); }
        public int RoleTypeId { get => Get<int>("RoleTypeId"); set => Set("RoleTypeId", value); }
        public int OwnerGroupId { get => Get<int>("OwnerGroupId"); set => Set("OwnerGroupId", value); }
        public int Pos { get => Get<int>("Pos"); set => Set("Pos", value); }
        public bool IsInactive { get => Get<bool>("IsInactive"); set => Set("IsInactive", value); }
        public ts_CastPrint PrintMode { get => Get<ts_CastPrint?>("PrintMode") ?? ts_CastPrint.Keine; set => Set("PrintMode", (byte)value); }
        public bool IsStarRole { get => Get<bool>("IsStarRole"); set => Set("IsStarRole", value); }
        public bool IsProductionTeam { get => Get<bool>("IsProductionTeam"); set => Set("IsProductionTeam", value); }
        public short Leporello { get => Get<short>("Leporello"); set => Set("Leporello", value); }
        public string NameEN { get => Get<string>("NameEn"); set => Set("NameEn", value); }
        /// <summary>The name printed and published for the role; empty when the role's name is used.</summary>
        public string PublishedName { get => Get<string>("PublishedName"); set => Set("PublishedName", value); }
        /// <summary>The name exports write: the published name, else the name.</summary>
        public string RoleExport { get => string.IsNullOrEmpty(PublishedName) ? Name : PublishedName; set => PublishedName = value; }
        /// <summary>The English name, else the exported name.</summary>
        public string EffektiveNameEN { get => string.IsNullOrEmpty(NameEN) ? RoleExport : NameEN; set => NameEN = value; }
        /// <summary>The role's print setting (PrintMode).</summary>
        public ts_CastPrint Print { get => PrintMode; set => PrintMode = value; }

        public ts_DataProduction Production
        {
            get => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataProduction_C, ts_DataProduction>(ProductionId);
            set => ProductionId = value?.ProductionId ?? 0;
        }
        public ts_DataOwnerGroup OwnerGroup
        {
            get => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataOwnerGroup_C, ts_DataOwnerGroup>(OwnerGroupId);
            set => OwnerGroupId = value?.OwnerGroupId ?? 0;
        }

        /// <summary>The qualifications the role asks for (table QualificationRoles); empty when anybody may play it.</summary>
        public HashSet<ts_DataQualification> QualificationSet => IsNew ? new HashSet<ts_DataQualification>()
            : new ts_DataRoleQualification_C(Connection ?? ts_evt.aktConnection, this).Select(n => n.Qualification).Where(n => n != null).ToHashSet();

        public int PersonCount { get => Get<short>("PersonCount"); set => Set("PersonCount", (short)value); }
        /// <summary>The role's place on posters and in the press (Roles.PresseSort); 0 and 999 are not published.</summary>
        public short Plakat { get => Get<short>("PresseSort"); set => Set("PresseSort", value); }
        public bool Publish { get => Plakat != 0 && Plakat != 999; set { if (value != Publish) Plakat = value ? (short)1 : (short)0; } }
        public int? RoleCategoryId { get => Get<int?>("RoleCategoryId"); set => Set("RoleCategoryId", value); }
        public ts_DataRoleCategory RoleCategory { get => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataRoleCategory_C, ts_DataRoleCategory>(RoleCategoryId); set => RoleCategoryId = value?.RoleCategoryId; }
        public ts_DataRoleType RoleType
        {
            get => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataRoleType_C, ts_DataRoleType>(RoleTypeId);
            set => RoleTypeId = value?.RoleTypeId ?? 0;
        }

        /// <summary>The role that gathers the miscellaneous jobs of a production (Roles.IsMisc).</summary>
        public bool IsMisc { get => Get<bool>("IsMisc"); set => Set("IsMisc", value); }
        /// <summary>Whether the role is locked for automatic planning: an inactive role is.</summary>
        public bool IsLocked => IsInactive;

        public override string ToString() => Name;

        public string Note { get => Get<string>("Note"); set => Set("Note", value); }
        /// <summary>Published in the leporello (Roles.Leporello set, 999 meaning not published).</summary>
        public bool PublishByLeporello => Leporello != 0 && Leporello != 999;
        public int? JourneyGroupId { get => Get<int?>("JourneyGroupId"); set => Set("JourneyGroupId", value); }
        public Timetable.ts_DataJourneyGroup JourneyGroup
        {
            get => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<Timetable.ts_DataJourneyGroup_C, Timetable.ts_DataJourneyGroup>(JourneyGroupId);
            set => JourneyGroupId = value?.JourneyGroupId;
        }
        public int? WorkVersionRoleId { get => Get<int?>("WorkVersionRoleId"); set => Set("WorkVersionRoleId", value); }
        /// <summary>The work version's role this role was made from.</summary>
        public ts_DataWorkVersionRole WorkVersionRole
        {
            get => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataWorkVersionRole_C, ts_DataWorkVersionRole>(WorkVersionRoleId);
            set => WorkVersionRoleId = value?.WorkVersionRoleId;
        }
        public int? CalculationSalaryLevelId { get => Get<int?>("CalculationSalaryLevelId"); set => Set("CalculationSalaryLevelId", value); }
        /// <summary>The salary level the role's fees are calculated from.</summary>
        public Personal.ts_DataSalaryLevel CalculationSalaryLevel { get => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<Personal.ts_DataSalaryLevel_C, Personal.ts_DataSalaryLevel>(CalculationSalaryLevelId); set => CalculationSalaryLevelId = value?.SalaryLevelId; }
        /// <summary>The qualifications the role asks for (table QualificationRoles).</summary>
        public IList<ts_DataRoleQualification> Qualifications => IsNew ? new List<ts_DataRoleQualification>()
            : new ts_DataRoleQualification_C(Connection ?? ts_evt.aktConnection, this);

        private List<ts_DataRolePositionInfo> m_positionInfos;
        /// <summary>Set-up and clean-up times of the role's cast positions, read on first use.</summary>
        public IList<ts_DataRolePositionInfo> PositionInfos => m_positionInfos ??= IsNew ? new List<ts_DataRolePositionInfo>()
            : new ts_DataRolePositionInfo_C(Connection ?? ts_evt.aktConnection, this).OrderBy(n => n.GroupPosition).ToList();
        /// <summary>The position infos by group position (the first one where a position has several).</summary>
        public Dictionary<int, ts_DataRolePositionInfo> PositionInfoDictionary => PositionInfos.GroupBy(n => n.GroupPosition).ToDictionary(g => g.Key, g => g.First());
        /// <summary>Minutes the preparation of the cast position starts before the activity (null when none is set).</summary>
        public int? GetStartOffsetMinutes(int groupPosition) => PositionInfoDictionary.TryGetValue(groupPosition, out var p) ? p.PreparationStartOffsetMinutes : null;
        /// <summary>Minutes the clean-up of the cast position takes after the activity (null when none is set).</summary>
        public int? GetCleanUpMinutes(int groupPosition) => PositionInfoDictionary.TryGetValue(groupPosition, out var p) ? p.CleanUpMinutes : null;
        /// <summary>The preparation offset of the role's first cast position (null when none is set).</summary>
        public int? GetStartOffsetMinutes() => PositionInfoDictionary.Count == 0 ? null : GetStartOffsetMinutes(PositionInfoDictionary.Keys.Min());
        /// <summary>The clean-up minutes of the role's first cast position (null when none is set).</summary>
        public int? GetCleanUpMinutes() => PositionInfoDictionary.Count == 0 ? null : GetCleanUpMinutes(PositionInfoDictionary.Keys.Min());

        private List<Role.ts_DataRoleJobStep> JobSteps => IsNew ? new List<Role.ts_DataRoleJobStep>()
            : new Role.ts_DataRoleJobStep_C(Connection ?? ts_evt.aktConnection, this).OrderBy(n => n.Sort).ToList();
        /// <summary>The role's cast entries in activities.</summary>
        public IList<ts_DataCast> Casts => IsNew ? new List<ts_DataCast>() : new ts_DataCast_C(Connection ?? ts_evt.aktConnection, new CastFilter { Role = this });
        /// <summary>All job steps of the role, by their sort.</summary>
        public List<Role.ts_DataRoleJobStep> RoleJobStep => JobSteps;
        /// <summary>The role's parts in the scenes of its production.</summary>
        public IList<ts_DataRoleScene> RoleScene => IsNew ? new List<ts_DataRoleScene>()
            : new ts_DataRoleScene_C(Connection ?? ts_evt.aktConnection, this);
        /// <summary>The role's job steps before the activity (those of no scene).</summary>
        public IEnumerable<Role.ts_DataRoleJobStep> PreparationJobs => JobSteps.Where(n => n.SceneId == null);
        /// <summary>The role's job steps during scenes.</summary>
        public IEnumerable<Role.ts_DataRoleJobStep> SceneJobs => JobSteps.Where(n => n.SceneId != null);

        internal HashSet<int> SeasonIds { get; set; }
        /// <summary>Whether the role is played in the season: roles noted for no season (RoleSeasons) play in every one.</summary>
        public bool IsInSeason(ts_DataSeason season)
        {
            if (SeasonIds == null) ts_DataRole_C.ReadSeasons(Connection ?? ts_evt.aktConnection, new[] { this });
            return SeasonIds.Count == 0 || season != null && SeasonIds.Contains(season.SeasonId);
        }

        internal System.Collections.Generic.IList<ts_DataRoleBonus> LoadedBonus { get; set; }
        /// <summary>The bonuses paid for playing the role.</summary>
        public System.Collections.Generic.IList<ts_DataRoleBonus> Bonus => LoadedBonus ??= IsNew ? new List<ts_DataRoleBonus>() : new ts_DataRoleBonus_C(Connection ?? ts_evt.aktConnection, this);
        public int? CountDownId { get => Get<int?>("CountDownId"); set => Set("CountDownId", value); }
        /// <summary>The countdown whose activities the role is needed for; null when it is needed for the whole production.</summary>
        public Perso.PersBedarf.ts_DataCountDown CountDown
        {
            get => CountDownId == null ? null : ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<Perso.PersBedarf.ts_DataCountDown_C, Perso.PersBedarf.ts_DataCountDown>(CountDownId);
            set => CountDownId = value?.CountDownId;
        }
        public bool IsFontBold { get => Get<bool>("IsFontBold"); set => Set("IsFontBold", value); }
        /// <summary>The role is cast automatically (with role types whose rules allow it).</summary>
        public bool AutoCast { get => Get<bool>("AutoCast"); set => Set("AutoCast", value); }
        /// <summary>The short name, else the name, else the position.</summary>
        public string ShortNameOrPosition => !string.IsNullOrEmpty(ShortName) ? ShortName : !string.IsNullOrEmpty(Name) ? Name : Pos.ToString();
        /// <summary>The role's settings for the season (RoleSeasons); when none is stored, null, or with create a new unsaved one.</summary>
        public ts_DataRole_Season GetRoleSeason(ts_DataSeason season, bool create)
        {
            if (season == null) return null;
            var found = IsNew ? null : new ts_DataRole_Season_C(Connection ?? ts_evt.aktConnection, new[] { this }, season).FirstOrDefault();
            return found ?? (create ? new ts_DataRole_Season { RoleId = RoleId, SeasonId = season.SeasonId } : null);
        }

        /// <summary>The current user's right on the role, from the rights on its owner group (dbo may delete).</summary>
        public Jalbeno.Framework.Data.RowPermission Permission
        {
            get
            {
                var user = ts_evt.Security?.User;
                if (user == null) return Jalbeno.Framework.Data.RowPermission.None;
                if (user.IsDbo) return Jalbeno.Framework.Data.RowPermission.Delete;
                var right = user.RightInGroup(OwnerGroup, ts_DataPermission.ts_PermissionArea.Besetzung);
                return right >= GroupRight.Write ? Jalbeno.Framework.Data.RowPermission.Write : right >= GroupRight.ReadOnly ? Jalbeno.Framework.Data.RowPermission.Read : Jalbeno.Framework.Data.RowPermission.None;
            }
        }
    }
}

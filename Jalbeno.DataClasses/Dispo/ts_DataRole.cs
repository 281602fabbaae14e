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
        public IList<ts_DataBasicCast> BasicCast => IsNew ? new List<ts_DataBasicCast>()
            : new ts_DataBasicCast_C(Connection ?? ts_evt.aktConnection, new BasicCastFilter { Role = this });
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
        public string RoleExport => string.IsNullOrEmpty(PublishedName) ? Name : PublishedName;
        /// <summary>The English name, else the exported name.</summary>
        public string EffektiveNameEN => string.IsNullOrEmpty(NameEN) ? RoleExport : NameEN;
        /// <summary>The role's print setting (PrintMode).</summary>
        public ts_CastPrint Print => PrintMode;

        public ts_DataProduction Production => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataProduction_C, ts_DataProduction>(ProductionId);
        public ts_DataOwnerGroup OwnerGroup => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataOwnerGroup_C, ts_DataOwnerGroup>(OwnerGroupId);

        /// <summary>The qualifications the role asks for (table QualificationRoles); empty when anybody may play it.</summary>
        public HashSet<ts_DataQualification> QualificationSet => IsNew ? new HashSet<ts_DataQualification>()
            : new ts_DataRoleQualification_C(Connection ?? ts_evt.aktConnection, this).Select(n => n.Qualification).Where(n => n != null).ToHashSet();

        public short PersonCount { get => Get<short>("PersonCount"); set => Set("PersonCount", value); }
        /// <summary>The role's place on posters and in the press (Roles.PresseSort); 0 and 999 are not published.</summary>
        public short Plakat { get => Get<short>("PresseSort"); set => Set("PresseSort", value); }
        public bool Publish => Plakat != 0 && Plakat != 999;
        public int? RoleCategoryId { get => Get<int?>("RoleCategoryId"); set => Set("RoleCategoryId", value); }
        public ts_DataRoleCategory RoleCategory => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataRoleCategory_C, ts_DataRoleCategory>(RoleCategoryId);
        public ts_DataRoleType RoleType => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataRoleType_C, ts_DataRoleType>(RoleTypeId);

        public override string ToString() => Name;
    }
}

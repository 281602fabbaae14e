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
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        public string ShortName { get => Get<string>("ShortName"); set => Set("ShortName", value); }
        public int ProductionId { get => Get<int>("ProductionId"); set => Set("ProductionId", value); }
        public int RoleTypeId { get => Get<int>("RoleTypeId"); set => Set("RoleTypeId", value); }
        public int OwnerGroupId { get => Get<int>("OwnerGroupId"); set => Set("OwnerGroupId", value); }
        public int Pos { get => Get<int>("Pos"); set => Set("Pos", value); }
        public bool IsInactive { get => Get<bool>("IsInactive"); set => Set("IsInactive", value); }
        public ts_CastPrint PrintMode { get => Get<ts_CastPrint?>("PrintMode") ?? ts_CastPrint.Keine; set => Set("PrintMode", (byte)value); }

        public ts_DataProduction Production => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataProduction_C, ts_DataProduction>(ProductionId);
        public ts_DataOwnerGroup OwnerGroup => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataOwnerGroup_C, ts_DataOwnerGroup>(OwnerGroupId);

        /// <summary>The qualifications the role asks for (table QualificationRoles); empty when anybody may play it.</summary>
        public HashSet<ts_DataQualification> QualificationSet => IsNew ? new HashSet<ts_DataQualification>()
            : new ts_DataRoleQualification_C(Connection ?? ts_evt.aktConnection, this).Select(n => n.Qualification).Where(n => n != null).ToHashSet();

        public override string ToString() => Name;
    }
}

using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>A type of roles, e.g. soloist or director (table RoleTypes).</summary>
    [ts_Table("RoleTypeId", "RoleTypes", "RoleType")]
    public class ts_DataRoleType : ts_DataBase
    {
        public int RoleTypeId => Get<int>("RoleTypeId");
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        public string NameEN { get => Get<string>("NameEn"); set => Set("NameEn", value); }
        public string ShortName { get => Get<string>("ShortName"); set => Set("ShortName", value); }
        public int RoleTypeCategoryId { get => Get<int>("RoleTypeCategoryId"); set => Set("RoleTypeCategoryId", value); }
        public bool IsProductionTeam { get => Get<bool>("IsProductionTeam"); set => Set("IsProductionTeam", value); }
        public bool TemplateAutoCast { get => Get<bool>("TemplateAutoCast"); set => Set("TemplateAutoCast", value); }
        public ts_DataRoleTypeCategory RoleTypeCategory => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataRoleTypeCategory_C, ts_DataRoleTypeCategory>(RoleTypeCategoryId);

        public override string ToString() => Name;
    }
}

using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>A type of roles, e.g. soloist or director (table RoleTypes).</summary>
    [ts_Table("RoleTypeId", "RoleTypes", "RoleType")]
    public class ts_DataRoleType : ts_DataBase
    {
        public int RoleTypeId => Get<int>("RoleTypeId");
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        public short Pos { get => Get<short>("Pos"); set => Set("Pos", value); }
        public string NameEN { get => Get<string>("NameEn"); set => Set("NameEn", value); }
        public string ShortName { get => Get<string>("ShortName"); set => Set("ShortName", value); }
        public int RoleTypeCategoryId { get => Get<int>("RoleTypeCategoryId"); set => Set("RoleTypeCategoryId", value); }
        public bool IsProductionTeam { get => Get<bool>("IsProductionTeam"); set => Set("IsProductionTeam", value); }
        /// <summary>Roles of the type are listed in the budget even when empty; true where the schema lacks the column, so every role is listed.</summary>
        public bool ShowEmptyInBudget => Get<bool?>("ShowEmptyInBudget") ?? true;
        public bool TemplateAutoCast { get => Get<bool>("TemplateAutoCast"); set => Set("TemplateAutoCast", value); }
        public ts_DataRoleTypeCategory RoleTypeCategory => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataRoleTypeCategory_C, ts_DataRoleTypeCategory>(RoleTypeCategoryId);

        public int? WorkAreaId { get => Get<int?>("WorkAreaId"); set => Set("WorkAreaId", value); }
        /// <summary>The work areas of the role type: its own (WorkAreaId) and those it is a member of (WorkAreaGroupMembers).</summary>
        public System.Collections.Generic.IList<Perso.ts_DataWorkArea> WorkAreas
        {
            get
            {
                var ids = new System.Collections.Generic.HashSet<int>();
                if (WorkAreaId != null) ids.Add(WorkAreaId.Value);
                if (!IsNew)
                    foreach (var member in new Perso.ts_DataWorkAreaGroupMember_C(Connection ?? ts_evt.aktConnection, this)) ids.Add(member.WorkAreaId);
                var result = new System.Collections.Generic.List<Perso.ts_DataWorkArea>();
                foreach (var id in ids)
                    if (ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<Perso.ts_DataWorkArea_C, Perso.ts_DataWorkArea>(id) is { } area) result.Add(area);
                return result;
            }
        }

        /// <summary>The module the role type belongs to (column Module).</summary>
        public ts_Module Module { get => (ts_Module)Get<int>("Module"); set => Set("Module", (int)value); }
        /// <summary>A role type kept inside the house: one of another module than scheduling (duty rosters, staff), not published.</summary>
        public bool IsInternal => Module != ts_Module.Dispo;
        /// <summary>A soloist's role type: its category is that of the soloists.</summary>
        public bool IsSoli => RoleTypeCategory?.RoleTypeCategory == Dispo.RoleTypeCategory.Solist;
        /// <summary>A role type of the leading team (category Leading).</summary>
        public bool IsLeading => RoleTypeCategory?.RoleTypeCategory == Dispo.RoleTypeCategory.Leading;

        public override string ToString() => Name;

        public int? CollectivePersonId { get => Get<int?>("CollectivePersonId"); set => Set("CollectivePersonId", value); }
        /// <summary>The person a role of the type is cast with beforehand (a placeholder).</summary>
        public int? TemplateCastPersonId { get => Get<int?>("TemplateCastPersonId"); set => Set("TemplateCastPersonId", value); }
        /// <summary>Roles of the type are played by a collective (a choir, ...), which stands as one contact.</summary>
        public bool IsCollective => CollectivePersonId != null;
    }
}

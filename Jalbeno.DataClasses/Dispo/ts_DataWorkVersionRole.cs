/*
 * Row of the WorkVersionRoles table: a named role of one work version, with its order, number of
 * players, star flag and role type. RoleType and WorkVersion are resolved from the shared data
 * cache by their ids on each access. Qualifications loads the role's qualification rows, or gives
 * an empty list for an unsaved row.
 */
using System.Collections.Generic;
using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>A role a work version asks for; production roles are made from it (table WorkVersionRoles).</summary>
    [ts_Table("WorkVersionRoleId", "WorkVersionRoles", "WorkVersionRole")]
    public class ts_DataWorkVersionRole : ts_DataBase
    {
        public int WorkVersionRoleId => Get<int>("WorkVersionRoleId");
        public int WorkVersionId { get => Get<int>("WorkVersionId"); set => Set("WorkVersionId", value); }
        /// <summary>
        /// Order within the version; ts_DataWorkVersionRole_C sorts by it and breaks ties by
        /// WorkVersionRoleId.
        /// </summary>
        public int Sort { get => Get<int>("Sort"); set => Set("Sort", value); }
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        public string Description { get => Get<string>("Description"); set => Set("Description", value); }
        /// <summary>How many people play the role.</summary>
        public int Count { get => Get<int>("Count"); set => Set("Count", value); }
        public bool IsStarRole { get => Get<bool>("IsStarRole"); set => Set("IsStarRole", value); }
        public int RoleTypeId { get => Get<int>("RoleTypeId"); set => Set("RoleTypeId", value); }

        public ts_DataRoleType RoleType => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataRoleType_C, ts_DataRoleType>(RoleTypeId);
        public ts_DataWorkVersion WorkVersion => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataWorkVersion_C, ts_DataWorkVersion>(WorkVersionId);
        /// <summary>The qualifications the role asks for.</summary>
        public IList<ts_DataWorkVersionRoleQualification> Qualifications => IsNew ? new List<ts_DataWorkVersionRoleQualification>()
            : new ts_DataWorkVersionRoleQualification_C(Connection ?? ts_evt.aktConnection, this);

        /// <summary>
        /// Shows the role by its Name, so a role without a name shows as null.
        /// </summary>
        public override string ToString() => Name;
    }
}

/*
 * Links a role to one qualification by their ids, and looks the qualification object up in the
 * shared data cache on each read.
 */
using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>A qualification a role asks for (table QualificationRoles).</summary>
    [ts_Table("QualificationRoleId", "QualificationRoles", "QualificationRole")]
    public class ts_DataRoleQualification : ts_DataBase
    {
        public int QualificationRoleId => Get<int>("QualificationRoleId");
        public int RoleId { get => Get<int>("RoleId"); set => Set("RoleId", value); }
        public int QualificationId { get => Get<int>("QualificationId"); set => Set("QualificationId", value); }

        /// <summary>
        /// Null when the cache has no qualification with this id, and ts_DataRole.QualificationSet
        /// drops such entries.
        /// </summary>
        public ts_DataQualification Qualification => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataQualification_C, ts_DataQualification>(QualificationId);
    }
}

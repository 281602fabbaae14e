/*
 * Row of the WorkVersionRolesQualifications table that links one work version role to one
 * qualification. The link holds only the two ids, and Qualification resolves QualificationId from
 * the shared data cache on each access.
 */
using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>A qualification a work version's role asks for (table WorkVersionRolesQualifications).</summary>
    [ts_Table("WorkVersionRoleQualificationId", "WorkVersionRolesQualifications", "WorkVersionRolesQualification")]
    public class ts_DataWorkVersionRoleQualification : ts_DataBase
    {
        public int WorkVersionRoleQualificationId => Get<int>("WorkVersionRoleQualificationId");
        public int WorkVersionRoleId { get => Get<int>("WorkVersionRoleId"); set => Set("WorkVersionRoleId", value); }
        public int QualificationId { get => Get<int>("QualificationId"); set => Set("QualificationId", value); }

        public ts_DataQualification Qualification => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataQualification_C, ts_DataQualification>(QualificationId);
    }
}

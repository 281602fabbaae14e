namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// A cast conflict the user has marked as accepted (table CastConflictsExcludes): by the activity, and per conflict
    /// type the second activity and person (overlap), the absence and person (absence) or the role (missing cast).
    /// </summary>
    [ts_Table("CastConflictsExcludeId", "CastConflictsExcludes", "CastConflictsExclude")]
    public class ts_DataCastConflictsExclude : ts_DataBase
    {
        public int CastConflictExcludeID => Get<int>("CastConflictsExcludeId");
        public int ActivityId1 { get => Get<int>("ActivityId1"); set => Set("ActivityId1", value); }
        public int? ActivityId2 { get => Get<int?>("ActivityId2"); set => Set("ActivityId2", value); }
        public int? PersonId { get => Get<int?>("PersonId"); set => Set("PersonId", value); }
        public int ConflictType { get => Get<int>("ConflictType"); set => Set("ConflictType", value); }
        public int? RoleId { get => Get<int?>("RoleId"); set => Set("RoleId", value); }
        public int? AbsencePersonStatusId { get => Get<int?>("AbsencePersonStatusId"); set => Set("AbsencePersonStatusId", value); }
        public string Note { get => Get<string>("Note"); set => Set("Note", value); }
    }
}

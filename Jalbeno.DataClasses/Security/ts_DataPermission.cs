using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Security
{
    /// <summary>A right of a user or group on an owner group for one area (table Permissions).</summary>
    [ts_Table("PermissionId", "Permissions", "Permission")]
    public class ts_DataPermission : ts_DataBase
    {
        /// <summary>The areas rights are granted for (Permissions.PermissionArea).</summary>
        public enum ts_PermissionArea
        {
            None = 0, Dispo, Produktion, Production, Productions, ReadProductions, Roles, Cast, Besetzung, SecretCastData,
            ActivityData, Person, Persons, PersonArea, PersonDepartment, PersonRoster, ContactData, LogicContactData,
            BodyMeasurementListArea, Gruppenergebnisse, Contract, Department, DutyRoster, DienstplanZeft, ts_Tf_DutyRoster,
            CCR_RosterPersomat, CanProduce, CashCommands, ChatMessageCap, JobRights, Jobs, TasksAndReminders, Tours,
            Plan, PersonalMatrixPlan, Resources, Rights, mitarbeiter,
        }

        /// <summary>A right as a level: no row, a read row, a write row.</summary>
        public enum ts_PermissionRight
        {
            None = 0,
            View = 1,
            Write = 2,
        }

        public int PermissionId => Get<int>("PermissionId");
        public int UserId { get => Get<int>("UserId"); set => Set("UserId", value); }
        public int OwnerGroupId { get => Get<int>("OwnerGroupId"); set => Set("OwnerGroupId", value); }
        public ts_PermissionArea PermissionArea { get => Get<ts_PermissionArea>("PermissionArea"); set => Set("PermissionArea", value); }
        /// <summary>Read or write (Permissions.HasWritePermission); callers compare it as a <see cref="GroupRight"/>.</summary>
        public GroupRight HasWritePermission { get => Get<bool>("HasWritePermission") ? GroupRight.Write : GroupRight.ReadOnly; set => Set("HasWritePermission", value >= GroupRight.Write); }
        public int OptionsFlag { get => Get<int>("OptionsFlag"); set => Set("OptionsFlag", value); }

        public ts_DataOwnerGroup OwnerGroup { get => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataOwnerGroup_C, ts_DataOwnerGroup>(OwnerGroupId); set => OwnerGroupId = value?.OwnerGroupId ?? 0; }

        /// <summary>A right held by a group, which its members inherit.</summary>
        private bool? m_isInherited;
        public bool IsInherited { get => m_isInherited ?? (ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataUser_C, ts_DataUser>(UserId)?.IsGroup == true); set => m_isInherited = value; }

        /// <summary>Further options of the right; Permissions has no column for them, so they are not stored.</summary>
        public string Options { get; set; }

        /// <summary>The right allows writing.</summary>
        public bool HasWriteRight => HasWritePermission >= GroupRight.Write;

        /// <summary>The user or group holding the right.</summary>
        public ts_DataUser User
        {
            get => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataUser_C, ts_DataUser>(UserId);
            set => UserId = value.UserID;
        }
    }
}

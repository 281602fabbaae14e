using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.DataClasses.Dispo.Role
{
    /// <summary>
    /// A job step of a role (a costume change, a make-up step, ...), possibly in a scene and only for one person,
    /// done by a make-up artist's role (table RoleJobSteps).
    /// </summary>
    [ts_Table("RoleJobStepId", "RoleJobSteps", "RoleJobStep")]
    public class ts_DataRoleJobStep : ts_DataBase
    {
        public int RoleJobStepId => Get<int>("RoleJobStepId");
        public int RoleId { get => Get<int>("RoleId"); set => Set("RoleId", value); }
        public int RoleJobStepCategoryId { get => Get<int>("RoleJobStepCategoryId"); set => Set("RoleJobStepCategoryId", value); }
        public int? OnlyPersonId { get => Get<int?>("OnlyPersonId"); set => Set("OnlyPersonId", value); }
        public int? SceneId { get => Get<int?>("SceneId"); set => Set("SceneId", value); }
        public int? RoleMakeupArtistId { get => Get<int?>("RoleMakeupArtistId"); set => Set("RoleMakeupArtistId", value); }
        public string Description { get => Get<string>("Description"); set => Set("Description", value); }
        /// <summary>How many scenes the step lasts.</summary>
        public byte SceneDuration { get => Get<byte>("SceneDuration"); set => Set("SceneDuration", (short)value); }
        public short Sort { get => Get<short>("Sort"); set => Set("Sort", value); }

        public ts_DataRole Role => ts_evt.DataCache.GetLoadedRow<ts_DataRole_C, ts_DataRole>(Connection, RoleId);
        /// <summary>The role of the make-up artist doing the step.</summary>
        public ts_DataRole MakeUpArtistRole => RoleMakeupArtistId == null ? null : ts_evt.DataCache.GetLoadedRow<ts_DataRole_C, ts_DataRole>(Connection, RoleMakeupArtistId.Value);
        /// <summary>The one person of the role's cast the step is for; null when it is for all.</summary>
        public ts_DataPerson OnlyPerson => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataPerson_C, ts_DataPerson>(OnlyPersonId);
        public ts_DataRoleJobStepCategory RoleJobStepCategory => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataRoleJobStepCategory_C, ts_DataRoleJobStepCategory>(RoleJobStepCategoryId);
        /// <summary>The scene the step belongs to; null for a preparation step.</summary>
        public ts_DataScene Scene => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataScene_C, ts_DataScene>(SceneId);
    }
}

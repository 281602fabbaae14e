using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>A role's part in a scene: on stage or silent, in which costume (table RolesScenes).</summary>
    [ts_Table("RolesSceneId", "RolesScenes", "RolesScene")]
    public class ts_DataRoleScene : ts_DataBase
    {
        public int RolesSceneId => Get<int>("RolesSceneId");
        public int SceneId { get => Get<int>("SceneId"); set => Set("SceneId", value); }
        public int RoleId { get => Get<int>("RoleId"); set => Set("RoleId", value); }
        /// <summary>The costume (a resource container) the role wears in the scene.</summary>
        public int? ResourceContainerId { get => Get<int?>("ResourceContainerId"); set => Set("ResourceContainerId", value); }
        /// <summary>The role is in the scene without speaking or singing.</summary>
        public bool IsSilent { get => Get<bool>("IsSilent"); set => Set("IsSilent", value); }
        public string Note { get => Get<string>("Note"); set => Set("Note", value); }

        public ts_DataRole Role => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataRole_C, ts_DataRole>(RoleId);
        public ts_DataScene Scene => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataScene_C, ts_DataScene>(SceneId);
        public ts_DataResourceContainer Costume => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataResourceContainer_C, ts_DataResourceContainer>(ResourceContainerId);
    }
}

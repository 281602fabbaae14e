/*
 * Loads role-scene links for a connection, narrowed by a ByColumn filter on SceneId or RoleId
 * taken from the given scene or role.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// The scene and role constructors read the id at once, so passing null throws a
    /// NullReferenceException.
    /// </summary>
    public class ts_DataRoleScene_C : ts_DataBase_C<ts_DataRoleScene>
    {
        public ts_DataRoleScene_C(TsDBA connection) : base(connection) { }
        /// <summary>The roles in the scene.</summary>
        public ts_DataRoleScene_C(TsDBA connection, ts_DataScene scene) : base(connection, new ByColumn("SceneId", scene.SceneId), null) { }
        /// <summary>The scenes the role is in.</summary>
        public ts_DataRoleScene_C(TsDBA connection, ts_DataRole role) : base(connection, new ByColumn("RoleId", role.RoleId), null) { }
    }
}

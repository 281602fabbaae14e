using System.Linq;

namespace Jalbeno.DataClasses.Security
{
    /// <summary>A season a user may see (table SeasonPermissions).</summary>
    [ts_Table("SeasonPermissionId", "SeasonPermissions", "SeasonPermission")]
    public class ts_DataSeasonPermission : ts_DataBase
    {
        public int SeasonPermissionId => Get<int>("SeasonPermissionId");
        public int UserId { get => Get<int>("UserId"); set => Set("UserId", value); }
        public int SeasonID { get => Get<int>("SeasonId"); set => Set("SeasonId", value); }
        /// <summary>The season comes from a group of the user, not from the user's own entry.</summary>
        public bool IsInherited { get => Get<bool>("IsInherited"); set => Set("IsInherited", value); }

        public ts_DataUser User
        {
            get => new ts_DataUser_C(Connection ?? Global.ts_evt.aktConnection, UserId).FirstOrDefault();
            set => UserId = value.UserID;
        }

        public override string ToString() => $"{UserId}: {SeasonID}";
    }
}

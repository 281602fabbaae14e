using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.DataClasses.Perso.PersBedarf
{
    /// <summary>
    /// A role of a countdown (a row of table Roles whose CountDownId names the countdown); its cast comes before the
    /// activity start and stays after the end by the role's preparation and clean-up minutes.
    /// </summary>
    public class ts_DataCountDownRoles
    {
        public ts_DataCountDownRoles(ts_DataRole role) { Role = role; }

        public ts_DataRole Role { get; }
        public int RoleId => Role.RoleId;
        public int StartOffsetMinutes => -(Role.GetStartOffsetMinutes() ?? 0);
        public int EndOffsetMinutes => Role.GetCleanUpMinutes() ?? 0;

        /// <summary>Unlinks the role from its countdown (nothing to do when the role is deleted already).</summary>
        public bool Delete()
        {
            if (Role.IsNew) return true;
            Role.CountDownId = null;
            return Role.Save();
        }
    }
}

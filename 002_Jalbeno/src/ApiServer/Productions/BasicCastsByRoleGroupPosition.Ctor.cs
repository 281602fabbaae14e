using Jalbeno.Data.Models;

namespace Jalbeno.ApiServer.Productions
{
    public partial class BasicCastsByRoleGroupPosition
    {
        /// <summary>
        /// One row of a role's group position in a season (null: all seasons), with an empty slot per understudy rank.
        /// </summary>
        public BasicCastsByRoleGroupPosition(Role role, Season season, int groupPosition, int understudyPositions)
        {
            Role = role;
            Season = season;
            m_groupPosition = groupPosition;
            CastByPosition = new BasicCast[understudyPositions];
        }
    }
}

using System.Collections.Generic;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Dispo.Cast
{
    /// <summary>
    /// Groups the casts of the same role and the same position in different seasons
    /// </summary>
    public class BasicCastPositionDataGroup
    {
        /// <summary>
        /// May be null; it then supplies no existing role season for seasons without data.
        /// </summary>
        [CanBeNull] private readonly Dictionary<ts_DataSeason, ts_DataRole_Season> m_rolesRoleSeasons;

        /// <summary>
        /// Gets the role.
        /// </summary>
        /// <value>The role.</value>
        [NotNull]
        public ts_DataRole Role { get; }

        /// <summary>
        /// Gets the position.
        /// </summary>
        /// <value>The position.</value>
        public int Position { get; }

        /// <summary>
        /// Gets the data.
        /// </summary>
        /// <value>The data.</value>
        public Dictionary<ts_DataSeason, BasicCastPositionData> Data { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="BasicCastPositionDataGroup"/> class.
        /// </summary>
        /// <param name="role">The role.</param>
        /// <param name="position">The position.</param>
        /// <param name="data">The data.</param>
        /// <param name="rolesRoleSeasons">The orphaned role season</param>
        public BasicCastPositionDataGroup([NotNull] ts_DataRole role, int position, Dictionary<ts_DataSeason, BasicCastPositionData> data, [CanBeNull] Dictionary<ts_DataSeason, ts_DataRole_Season> rolesRoleSeasons)
        {
            m_rolesRoleSeasons = rolesRoleSeasons;
            Role = role;
            Position = position;
            Data = data;
        }

        /// <summary>
        /// Gets the season data.
        /// </summary>
        /// <param name="season">The season.</param>
        /// <param name="addNewIfRequired">Whether to create a new data artefact</param>
        /// <returns></returns>
        [ContractAnnotation("addNewIfRequired:true => notnull")]
        [CanBeNull]
        public BasicCastPositionData GetSeasonData(ts_DataSeason season, bool addNewIfRequired = false)
        {
            // An existing entry for the season is returned; otherwise a new one is built and stored if requested.
            if (Data.TryGetValue(season, out BasicCastPositionData casts))
            {
                return casts;
            }

            if (!addNewIfRequired)
            {
                return null;
            }

            // call constructor to prevent new to show up all over the place
            casts = new BasicCastPositionData(Role, Position, null, season, m_rolesRoleSeasons?[season]);
            Data[season] = casts;
            return casts;
        }
    }
}

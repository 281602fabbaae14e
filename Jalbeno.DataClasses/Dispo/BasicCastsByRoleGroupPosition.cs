using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// One row of a role's group position in a season (null: all seasons): the basic casts by understudy rank,
    /// CastByPosition[0] holding rank 1; an empty rank is null.
    /// </summary>
    public class BasicCastsByRoleGroupPosition
    {
        private int m_groupPosition;

        public BasicCastsByRoleGroupPosition(ts_DataRole role, ts_DataSeason season, int groupPosition, int understudyPositions)
        {
            Role = role;
            Season = season;
            m_groupPosition = groupPosition;
            CastByPosition = new ts_DataBasicCast[understudyPositions];
        }

        public ts_DataRole Role { get; }
        public ts_DataSeason Season { get; }

        /// <summary>Setting it moves the placed casts to the new group position too.</summary>
        public int GroupPosition
        {
            get => m_groupPosition;
            set
            {
                m_groupPosition = value;
                foreach (var cast in CastList)
                    cast.GroupPosition = (short)value;
            }
        }

        private ts_DataRolePositionInfo m_positionInfo;
        private bool m_positionInfoRead;

        /// <summary>The role's position info of the group position; looked up once (null when the role has none).</summary>
        public ts_DataRolePositionInfo PositionInfo
        {
            get
            {
                if (!m_positionInfoRead)
                {
                    m_positionInfo = Role.PositionInfos.FirstOrDefault(n => n.GroupPosition == m_groupPosition);
                    m_positionInfoRead = true;
                }
                return m_positionInfo;
            }
        }

        /// <summary>Adds a new position info for the group position to the role (without checking for an existing one).</summary>
        public void CreatePositionInfo()
        {
            m_positionInfo = ts_evt.DataCache.GetDataNew<ts_DataRolePositionInfo_C, ts_DataRolePositionInfo>();
            m_positionInfo.RoleId = Role.RoleId;
            m_positionInfo.GroupPosition = m_groupPosition;
            Role.PositionInfos.Add(m_positionInfo);
            m_positionInfoRead = true;
        }

        public ts_DataBasicCast[] CastByPosition { get; }
        public IEnumerable<ts_DataBasicCast> CastList => CastByPosition.Where(n => n != null);

        public ts_DataPerson Person1 => GetCastByUnderstudyRank(1)?.Person;
        public ts_DataPerson Person2 => GetCastByUnderstudyRank(2)?.Person;
        public ts_DataPerson Person3 => GetCastByUnderstudyRank(3)?.Person;
        public ts_DataPerson Person4 => GetCastByUnderstudyRank(4)?.Person;

        /// <summary>The basic cast of the rank (1-based); null when the rank is empty or beyond the row.</summary>
        public ts_DataBasicCast GetCastByUnderstudyRank(int understudyRank)
            => understudyRank >= 1 && understudyRank <= CastByPosition.Length ? CastByPosition[understudyRank - 1] : null;

        public void SetCastByUnderstudyRank(int understudyRank, ts_DataBasicCast basicCast) => CastByPosition[understudyRank - 1] = basicCast;

        /// <summary>The person of the cast at the index of CastByPosition; null when that rank is empty.</summary>
        public int? GetPersonIdOrDefault(int index = 0)
            => index >= 0 && index < CastByPosition.Length ? CastByPosition[index]?.PersonId : null;

        /// <summary>The latest change of the row's basic casts; DateTime.MinValue for an empty row.</summary>
        public DateTime GetLastModified() => CastList.Select(c => c.LastModified).DefaultIfEmpty(DateTime.MinValue).Max();

        /// <summary>The user of the latest change; null for an empty row.</summary>
        public ts_DataUser GetLastUserModified() => CastList.OrderByDescending(c => c.LastModified).FirstOrDefault()?.UserModified;
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;

namespace Jalbeno.Export
{
    /// <summary>
    /// The basic casts of one group position of a role in a season, by understudy rank: CastByPosition[0] is the first
    /// basic cast (UnderstudyPosition 1), [1] the second, ...; an empty rank is null.
    /// </summary>
    public class BasicCastsByRoleGroupPosition
    {
        public BasicCastsByRoleGroupPosition(ts_DataRole role, ts_DataSeason season, IEnumerable<ts_DataBasicCast> casts, int positions)
        {
            Role = role;
            Season = season;
            CastByPosition = new ts_DataBasicCast[positions];
            foreach (var cast in casts)
                if (cast.UnderstudyPosition >= 1 && cast.UnderstudyPosition <= positions && CastByPosition[cast.UnderstudyPosition - 1] == null)
                    CastByPosition[cast.UnderstudyPosition - 1] = cast;
        }

        public ts_DataRole Role { get; }
        public ts_DataSeason Season { get; }
        public int GroupPosition { get; set; }
        public ts_DataBasicCast[] CastByPosition { get; }

        public IList<ts_DataBasicCast> CastList => CastByPosition.Where(c => c != null).ToList();

        public ts_DataPerson Person1 => GetCastByUnderstudyRank(1)?.Person;
        public ts_DataPerson Person2 => GetCastByUnderstudyRank(2)?.Person;
        public ts_DataPerson Person3 => GetCastByUnderstudyRank(3)?.Person;
        public ts_DataPerson Person4 => GetCastByUnderstudyRank(4)?.Person;

        /// <summary>The basic cast of the rank (1 = first basic cast); null when none or out of range.</summary>
        public ts_DataBasicCast GetCastByUnderstudyRank(int rank)
            => rank >= 1 && rank <= CastByPosition.Length ? CastByPosition[rank - 1] : null;

        public void SetCastByUnderstudyRank(int rank, ts_DataBasicCast cast) => CastByPosition[rank - 1] = cast;

        /// <summary>The person key at the index of CastByPosition; null when that rank is empty.</summary>
        public int? GetPersonIdOrDefault(int index = 0)
            => index >= 0 && index < CastByPosition.Length ? CastByPosition[index]?.PersonId : null;

        /// <summary>The latest change of the basic casts.</summary>
        public DateTime GetLastModified() => CastList.Select(c => c.LastModified).DefaultIfEmpty().Max();

        /// <summary>The user of the latest change; null when unknown.</summary>
        public ts_DataUser GetLastUserModified()
        {
            var userId = CastList.OrderByDescending(c => c.LastModified).FirstOrDefault()?.GetValue("UM");
            return userId == null ? null : ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataUser_C, ts_DataUser>(Convert.ToInt32(userId));
        }
    }
}

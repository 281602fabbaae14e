using System.Collections.Generic;
using System.Linq;

using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;

#if NET

#else
using System.ServiceModel;
#endif

namespace Jalbeno.Dispo.Productions.Models
{
	using Framework.Annotations;

	public class ScenarioCast
	{
		public ScenarioCast(ts_DataPerson person, int? groupPosition, int sortInGroup = 1)
		{
			Person        = person;
			GroupPosition = groupPosition;
			SortInGroup   = sortInGroup;
		}

		public ts_DataPerson Person        {           get; }
		public int?          GroupPosition {           get; }
		public int           SortInGroup {           get; }

		public static Dictionary<ts_DataRole, List<ScenarioCast>> GetBasicCastModelsDictionary(ts_DataProduction production, ts_DataSeason season, HashSet<ts_DataOwnerGroup> ownerGroupFiler)
		{
			var basicCasts = new ts_DataBasicCast_C(ts_evt.aktConnection, new BasicCastFilter { Roles = RoleSceneModel.GetRoles(production, ownerGroupFiler), Season = season }, null);

			var basicCastList = basicCasts.GroupBy(n => n.Role)
				.ToDictionary(n => n.Key, g => g.Select(n => new ScenarioCast(n.Person, n.Role.PersonCount == 1 ? null : n.GroupPosition, n.UnderstudyPosition))
					.ToList());
			return basicCastList;
		}

		public static Dictionary<ts_DataRole, List<ScenarioCast>> GetActivityCastCastModelsDictionary(ts_DataActivity activity, HashSet<ts_DataOwnerGroup> ownerGroupFiler)
		{
			var castList = activity.Cast.Where(n => !n.IsCanceled && !n.IsCover && RoleSceneModel.FilterRoles(n.Role, ownerGroupFiler))
				.GroupBy(n => n.Role)
				.ToDictionary(n => n.Key, g => g.Select(n => new ScenarioCast(n.Person, n.Role.PersonCount == 1 ? null : n.CastOrderIndex))
					.ToList());
			return castList;
		}
	}

}

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Jalbeno.Framework.Annotations;
using Jalbeno.Core;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Dispo.Productions.Models;
using Jalbeno.Framework.Matrix;
using Jalbeno.Framework.Tools;
using System.Data;


namespace Jalbeno.Dispo.Cast
{
	public class CastMatrix
	{
		private readonly Matrixplan<BasicCastPositionDataGroup, ts_DataActivity, IList<CastInformation>> m_data;

		private readonly bool m_showState;

		private readonly Zeitraum m_period;

		private readonly List<ts_DataSeason> m_seasons;

		private readonly bool m_showFees;

		/// <summary>
		/// The matrix of a production's casting: one row a role and cast position (its basic casts by season), one
		/// column an activity, in each cell the casts of the role at that position in the activity. A role gets the rows
		/// of the positions its basic casts or casts use; a role without any gets a row at position 1 only when empty rows
		/// are shown. Casts of a role not in the list are left out.
		/// </summary>
		public CastMatrix([NotNull] IList<ts_DataRole> roles, [NotNull] IEnumerable<ts_DataActivity> activities, [NotNull] IEnumerable<ts_DataCast> casts,
			bool showFees, bool showState, bool showEmptyRow, Zeitraum period, [CanBeNull] IList<Jalbeno.DataClasses.Security.ts_DataOwnerGroup> groups)
		{
			m_showFees = showFees;
			m_showState = showState;
			m_period = period;
			m_seasons = ts_DataSeason_C.GetOverlappingSeasons(period).ToList();
			var roleIds = new HashSet<int>(roles.Select(r => r.RoleId));
			List<ts_DataCast> castList = casts.Where(c => roleIds.Contains(c.RoleId)).ToList();
			List<ts_DataBasicCast> basicCasts = roles.Count == 0 ? new List<ts_DataBasicCast>()
				: new ts_DataBasicCast_C(Jalbeno.DataClasses.Global.ts_evt.aktConnection, new Jalbeno.DataClasses.Global.BasicCastFilter { Roles = roles, Seasons = m_seasons }, null).ToList();

			var rows = new List<BasicCastPositionDataGroup>();
			foreach (ts_DataRole role in roles)
			{
				List<ts_DataBasicCast> roleBasicCasts = basicCasts.Where(b => b.RoleId == role.RoleId).ToList();
				List<int> positions = roleBasicCasts.Select(b => (int)b.GroupPosition).Concat(castList.Where(c => c.RoleId == role.RoleId).Select(c => (int)c.CastOrderIndex)).Distinct().OrderBy(n => n).ToList();
				if (positions.Count == 0 && showEmptyRow)
					positions.Add(1);
				var roleBasicCastPositionList = (from position in positions
					from season in m_seasons
					select new BasicCastPositionData(role, position, roleBasicCasts.Where(b => b.GroupPosition == position && b.Period.OverlapsWith(season.Period)).ToList(), season, null)).ToList();
				AddMergeAndAddRoleSeasonPosition(rows, roleBasicCastPositionList, null);
			}

			List<ts_DataActivity> activityList = activities.ToList();
			m_data = new Matrixplan<BasicCastPositionDataGroup, ts_DataActivity, IList<CastInformation>>(rows, activityList);
			// Rows and columns are found by key: a cast loads its role and activity as objects of their own.
			foreach (ts_DataCast cast in castList)
			{
				BasicCastPositionDataGroup row = rows.FirstOrDefault(r => r.Role.RoleId == cast.RoleId && r.Position == cast.CastOrderIndex);
				ts_DataActivity activity = activityList.FirstOrDefault(a => a.ActivityId == cast.ActivityId);
				if (row == null || activity == null)
					continue;
				AddCast(row, activity, new CastInformation(cast, activity, GetSeasonData(row, activity), cast.Contract, null,
					showFees ? DisplayedFeeType.ContractFee : DisplayedFeeType.NoFee, DisplayedNameType.CastPerson, showFees));
			}
		}

		/// <summary>The basic cast data of the row in the season of the activity (the first season when none holds it).</summary>
		public BasicCastPositionData GetSeasonData([NotNull] BasicCastPositionDataGroup row, [NotNull] ts_DataActivity activity)
		{
			ts_DataSeason season = m_seasons.FirstOrDefault(s => s.Period.ContainsDate(activity.Start)) ?? m_seasons.FirstOrDefault();
			return row.GetSeasonData(season, true);
		}

		/// <summary>
		/// The casts of a cell as shown: without canceled ones (NoCanceled), with the canceled ones that still matter
		/// (ImportantCanceled, see FilterImportantCast) or all; null when none is left.
		/// </summary>
		[CanBeNull]
		public IList<CastInformation> GetCastList([NotNull] BasicCastPositionDataGroup row, [NotNull] ts_DataActivity activity, WithCanceled withCanceled)
		{
			if (!m_data.TryGetData(row, activity, out IList<CastInformation> data) || data == null)
				return null;
			IEnumerable<CastInformation> result = withCanceled switch
			{
				WithCanceled.NoCanceled => data.Where(n => !n.IsCanceled),
				WithCanceled.ImportantCanceled => FilterImportantCast(data),
				_ => data,
			};
			List<CastInformation> list = result.ToList();
			return list.Count == 0 ? null : list;
		}

		/// <summary>Adds a cast to its cell.</summary>
		public void AddCast([NotNull] BasicCastPositionDataGroup row, [NotNull] ts_DataActivity activity, [NotNull] CastInformation information)
		{
			IList<CastInformation> data = m_data.GetData(row, activity);
			if (data == null)
			{
				data = new List<CastInformation>();
				m_data.SetData(row, activity, data);
			}
			data.Add(information);
		}

		private static void AddMergeAndAddRoleSeasonPosition(List<BasicCastPositionDataGroup> basicCastPositionGroupList, List<BasicCastPositionData> roleBasicCastPositionList, [CanBeNull] Dictionary<ts_DataSeason, ts_DataRole_Season> rolesRoleSeasons)
		{
			// One group per role and position pair, ordered by position; ToDictionary throws if a
			// season repeats within a group.
			IEnumerable<BasicCastPositionDataGroup> range = from i in roleBasicCastPositionList
				group i by (i.Role, i.Position) into g
				orderby g.Key.Position
				select new BasicCastPositionDataGroup(g.Key.Role, g.Key.Position, g.ToDictionary(i => i.Season), rolesRoleSeasons);
			basicCastPositionGroupList.AddRange(range);
		}

		public static IEnumerable<ts_DataRole> OrderRoles(ts_DataProduction production, IEnumerable<ts_DataRole> roles)
		{
			// With a single part or none, the roles come back unchanged and unmaterialised.
			if (production.ProductionParts.Count > 1)
			{
				Dictionary<int, int> productionOrder = production.ProductionParts.ToDictionary(n => n.ChildProductionId, n => n.Sort);
				// Roles sort first by the Sort value of their production part, then by Pos; a role
				// whose production is not a part gets 0 and sorts first.
				return roles.OrderBy(n => productionOrder.TryGetValue(n.ProductionId, out var value) ? value : 0).ThenBy(n => n.Pos).ToList();
			}
			return roles;
		}

		public int NumRoles => m_data.NumRows;

		public int NumActivities => m_data.NumColumns;

		public ICollection<BasicCastPositionDataGroup> Roles => m_data.RowKeys;

		public ICollection<ts_DataActivity> Activities => m_data.ColumnKeys;

		[NotNull]
		private IEnumerable<CastInformation> FilterImportantCast([NotNull] IEnumerable<CastInformation> list)
		{
			if (m_showState)
			{
				// With m_showState set, a cancelled cast entry stays only if its contract date is
				// not cancelled, or is cancelled but still confirmed; without a contract date it
				// is dropped.
				return list.Where(a => !a.IsCanceled || a.ContractDate != null && (!a.ContractDate.IsCanceled || (a.ContractDate.IsCanceled && a.ContractDate.Status.StatusTyp == ts_DataPersContractDateStatus.CDStatusTyp.Bestätigt)));
			}
			return list;
		}

		internal void Remove([CanBeNull] ts_DataCast item)
		{
			if (item == null)
			{
				return;
			}
			ts_DataActivity activity = item.Activity;
			ts_DataRole role = item.Role;
			// A role can span several position groups, so every group for that role is searched.
			foreach (BasicCastPositionDataGroup row in Roles.Where(r => r.Role == role))
			{
				IList<CastInformation> data = m_data.GetData(row, activity);
				if (data == null)
				{
					continue;
				}
				// The index is not stepped back after RemoveAt, so an entry directly following a
				// removed match is not checked in this pass.
				for (int index = 0; index < data.Count; index++)
				{
					if (data[index].Cast == item)
					{
						data.RemoveAt(index);
					}
				}
			}
		}

		[TypeConverter(typeof(LocalizedEnumConverter))]
		public enum WithCanceled
		{
			NoCanceled,
			ImportantCanceled,
			All
		}
	}
}

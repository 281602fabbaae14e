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
				Dictionary<int, int> productionOrder = production.ProductionParts.ToDictionary((ProductionChild n) => n.ChildProductionId, (ProductionChild n) => n.Sort);
				// Roles sort first by the Sort value of their production part, then by Pos; a role
				// whose production is not a part gets 0 and sorts first.
				return roles.OrderBy((ts_DataRole n) => productionOrder.TryGetValue(n.ProductionId, out var value) ? value : 0).ThenBy((ts_DataRole n) => n.Pos).ToList();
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
				return list.Where((CastInformation a) => !a.IsCanceled || a.ContractDate != null && (!a.ContractDate.IsCanceled || (a.ContractDate.IsCanceled && a.ContractDate.Status.StatusTyp == ts_DataPersContractDateStatus.CDStatusTyp.Bestätigt)));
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
			foreach (BasicCastPositionDataGroup item2 in Roles.Where((BasicCastPositionDataGroup r) => r.Role == role))
			{
				IList<CastInformation> data = m_data.GetData(item2, activity);
				if (data == null)
				{
					continue;
				}
				// The index is not stepped back after RemoveAt, so an entry directly following a
				// removed match is not checked in this pass.
				for (int num = 0; num < data.Count; num++)
				{
					if (data[num].Cast == item)
					{
						data.RemoveAt(num);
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

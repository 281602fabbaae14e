/*
 * Groups the non-null entries of one matrix row by the cost unit of their activity, so several
 * activities can share a group, and wraps each group in CostUnitPerformancePointMatrixDataGroup.
 * Groups and productions are built once in the constructor and returned unchanged by GetGroups and
 * GetProductions. A group sums its entries' points and lists its activities as text, but reports
 * no casts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Matrix;

namespace Jalbeno.Dispo.PerformancePoints
{
	public class CostUnitGroupedPerformancePointMatrixData : IGroupedPerformancePointMatrixData
	{
		private readonly List<CostUnitPerformancePointMatrixDataGroup> m_groups;
		private readonly List<ts_DataProduction> m_productions;
		
		public CostUnitGroupedPerformancePointMatrixData(MatrixplanRow<PerformancePointMatrixRowKey, ts_DataActivity, IPerformancePointMatrixData> matrixDataRow, Boolean excludeZeroPoints)
		{
			// When excludeZeroPoints is set, entries with 0 points are dropped before grouping;
			// keys keep the order of their first appearance.
			List<IGrouping<ts_DataCostUnit, IPerformancePointMatrixData>> groupsList = matrixDataRow
				.Where(d => d != null && (!excludeZeroPoints || d.PerformancePoints != 0))
				.GroupBy(d => d.Activity.CostUnit).ToList();
			m_groups = groupsList.Select(g => new CostUnitPerformancePointMatrixDataGroup(g)).ToList();
			// One production per group, taken from its first entry, so the list runs parallel
			// to the group list.
			m_productions = groupsList.Select(g => g.First().Activity.Production).ToList();
		}

		#region IGroupedPerformancePointMatrixData Members

		public IEnumerable<ts_DataProduction> GetProductions()
		{
			return m_productions;
		}

		public IEnumerable<IPerformancePointMatrixDataGroup> GetGroups()
		{
			return m_groups;
		}

		#endregion
	}

	public class CostUnitPerformancePointMatrixDataGroup : IPerformancePointMatrixDataGroup
	{
		private readonly IGrouping<ts_DataCostUnit, IPerformancePointMatrixData> m_data;

		public CostUnitPerformancePointMatrixDataGroup(IGrouping<ts_DataCostUnit, IPerformancePointMatrixData> data)
		{
			m_data = data;
		}

		#region IPerformancePointMatrixDataGroup Members

		public Double GetPositionsQuantity()
		{
			return m_data.Sum(d => d == null ? 0 : d.PerformancePoints);
		}

		public ts_DataCostUnit GetPositionsCostUnit()
		{
			return m_data.Key;
		}

		public String GetPositionsDescription()
		{
			// One 'ShortPrintName date' part per entry, joined by ', ', so an activity with two
			// entries in the group is listed twice.
			return m_data.JoinToString(", ", a => a.Activity.ActivityType.ShortPrintName.Add(a.Activity.Date.ToString("d"), " "));
		}

		public IEnumerable<Jalbeno.DataClasses.Dispo.ts_DataCast> GetPositionCasts()
		{
			// Always empty here, unlike the activity grouping, which returns the entries' casts.
			return Enumerable.Empty<ts_DataCast>();
		}

		public Boolean IsEmpty
		{
			get { return !m_data.Any(); }
		}

		public IEnumerable<IPerformancePointMatrixData> Data
		{
			get { return m_data; }
		}

		#endregion
	}
}

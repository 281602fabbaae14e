/*
 * Groups the non-null entries of one matrix row by activity, wraps each group in
 * ActivityPerformancePointMatrixDataGroup and records each group's production. The constructor
 * builds both lists once, and GetGroups and GetProductions return them; the two lists are parallel
 * by index. A group sums its entries' points, builds a description from the activity and the
 * entries' notes, and flattens their casts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Matrix;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Extensions;
using Jalbeno.DataClasses;

namespace Jalbeno.Dispo.PerformancePoints
{
	public class ActivityGroupedPerformancePointMatrixData : IGroupedPerformancePointMatrixData
	{
		private readonly List<ActivityPerformancePointMatrixDataGroup> m_groups;
		private readonly List<ts_DataProduction> m_productions;

		public ActivityGroupedPerformancePointMatrixData(MatrixplanRow<PerformancePointMatrixRowKey, ts_DataActivity, IPerformancePointMatrixData> matrixDataRow, bool excludeZeroPoints)
		{
			// GroupBy keeps keys in order of first appearance, so group i and production i belong
			// to the same activity. When excludeZeroPoints is set, an entry with 0 points is
			// dropped before grouping and cannot form a group.
			List<IGrouping<ts_DataActivity, IPerformancePointMatrixData>> groupsList = matrixDataRow
				.Where(d => d != null && (!excludeZeroPoints || d.PerformancePoints != 0))
				.GroupBy(d => d.Activity).ToList();
			m_groups = groupsList.Select(g => new ActivityPerformancePointMatrixDataGroup(g)).ToList();
			// One production per group, with no de-duplication: two activities of the same
			// production give two equal entries.
			m_productions = groupsList.Select(g => g.Key.Production).ToList();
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

	public class ActivityPerformancePointMatrixDataGroup : IPerformancePointMatrixDataGroup
	{
		private readonly IGrouping<ts_DataActivity, IPerformancePointMatrixData> m_data;

		public ActivityPerformancePointMatrixDataGroup(
			IGrouping<ts_DataActivity, IPerformancePointMatrixData> data)
		{
			m_data = data;
		}

		#region IPerformancePointMatrixDataGroup Members

		public Double GetPositionsQuantity()
		{
			return m_data.Sum(d => d == null ? 0 : d.PerformancePoints);
		}

		[CanBeNull]
		public ts_DataCostUnit GetPositionsCostUnit()
		{
			return m_data.Key.CostUnit;
		}

		public String GetPositionsDescription()
		{
			// Short print name and the activity date in the culture's short date format, then the
			// notes of all entries joined by '; ' and attached with ' | ', as in 'Name date |
			// note1; note2'.
			return m_data.Key.ActivityType.ShortPrintName.AddWithSpace(
				m_data.Key.Date.ToString("d"))
				.Add(
				m_data.JoinToString("; ", data => data.GetNotes("; ")), " | ");
		}

		public IEnumerable<ts_DataCast> GetPositionCasts()
		{
			// Casts of all entries in entry order; a cast that is in two entries appears twice.
			return m_data.SelectMany(d => d.Cast);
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

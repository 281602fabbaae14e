/*
 * A group of performance point data with summary position values: quantity, cost unit (possibly
 * null), description and casts. IsEmpty reports whether the group is empty.
 */
namespace Jalbeno.Dispo.PerformancePoints
{
	using System.Collections.Generic;

	using Framework.Annotations;

	using DataClasses;
	using DataClasses.Dispo;

	public interface IPerformancePointMatrixDataGroup
	{
		double GetPositionsQuantity();
		[CanBeNull]
		ts_DataCostUnit GetPositionsCostUnit();
		string GetPositionsDescription();
		IEnumerable<ts_DataCast> GetPositionCasts();
		bool IsEmpty { get; }
		IEnumerable<IPerformancePointMatrixData> Data { get; }
	}
}

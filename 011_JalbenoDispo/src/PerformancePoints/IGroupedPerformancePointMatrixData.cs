/*
 * Groups performance point data, and separately exposes the productions those groups cover.
 */
using System.Collections.Generic;

using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.Dispo.PerformancePoints
{
    public interface IGroupedPerformancePointMatrixData
    {
        IEnumerable<ts_DataProduction> GetProductions();

        IEnumerable<IPerformancePointMatrixDataGroup> GetGroups();
    }
}

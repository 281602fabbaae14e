/*
 * Exports the assignments of productions to seasons from ts_DataProductionInSeason as the pair
 * SeasonId and ProductionId, plus the modification date formatted by GetInvariantLongDate and the
 * modifying user's name.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_8;

public class SeasonProductionDataBuilder : CsvDataBuilder<ts_DataProductionInSeason>
{
    protected override Tuple<string, Func<ts_DataProductionInSeason, object>>[] InitializeFunctions()
    {
        // This list carries no names of its own, only the two ids that link a season with a
        // production and the two modification columns.
        return new[]
        {
            new Tuple<string, Func<ts_DataProductionInSeason, object>>("SeasonId", data => data.SeasonId),
            new Tuple<string, Func<ts_DataProductionInSeason, object>>("ProductionId", data => data.ProductionId),
            new Tuple<string, Func<ts_DataProductionInSeason, object>>("LastModifiedOn", production => ExportHelper.GetInvariantLongDate(production.LastModified)),
            new Tuple<string, Func<ts_DataProductionInSeason, object>>("LastModifiedBy", production => ExportHelper.GetUserName(production.UserModified)),
        };
    }
}

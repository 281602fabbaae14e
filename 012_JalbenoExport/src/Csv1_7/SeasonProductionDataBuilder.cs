/*
 * Exports the link between seasons and productions. Each ts_DataProductionInSeason record yields
 * its season id, its production id, and its last-change date and user, paired with name strings
 * for the CsvDataBuilder base.
 */
namespace Jalbeno.Export.Csv1_7;

using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;
using System;

public class SeasonProductionDataBuilder : CsvDataBuilder<ts_DataProductionInSeason>
{
    protected override Tuple<string, Func<ts_DataProductionInSeason, object>>[] InitializeFunctions()
    {
        // The two ids are returned unformatted as boxed objects, and only the date and user pass
        // through GetInvariantLongDate and GetUserName. For example, a record with SeasonId 3 and
        // ProductionId 12 gives 3 and 12 for the first two names.
        return new[]
               {
                   Tuple.Create<string, Func<ts_DataProductionInSeason, object>>(
                       "SeasonId",
                       data => data.SeasonId),
                   Tuple.Create<string, Func<ts_DataProductionInSeason, object>>(
                       "ProductionId",
                       data => data.ProductionId),
                   Tuple.Create<string, Func<ts_DataProductionInSeason, object>>(
                       "LastModifiedOn",
                       production => production.LastModified.GetInvariantLongDate()),
                   Tuple.Create<string, Func<ts_DataProductionInSeason, object>>(
                       "LastModifiedBy",
                       production => production.UserModified.GetUserName()),
               };
    }
}

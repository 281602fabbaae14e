/*
 * Exports the link between seasons and productions: each row holds the two ids of one
 * ts_DataProductionInSeason, plus when and by whom it was last changed.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_1
{
    public class SeasonProductionDataBuilder : CsvDataBuilder<ts_DataProductionInSeason>
    {
        protected override Tuple<string, Func<ts_DataProductionInSeason, object>>[] InitializeFunctions()
        {
            // The two ids are written as read, with no conversion. They use the same headers as
            // the SeasonId column of the season builder and the ProductionId column of the role
            // builder.
            return new []
            {
                new Tuple<string, Func<ts_DataProductionInSeason, object>>("SeasonId", data => data.SeasonId),
                new Tuple<string, Func<ts_DataProductionInSeason, object>>("ProductionId", data => data.ProductionId),
                new Tuple<string, Func<ts_DataProductionInSeason, object>>("LastModifiedOn", production => ExportHelper.GetInvariantLongDate(production.LastModified)),
                new Tuple<string, Func<ts_DataProductionInSeason, object>>("LastModifiedBy", production => ExportHelper.GetUserName(production.UserModified)),
            };
        }
    }
}

/*
 * Defines the CSV 1.5 columns for ts_DataProductionInSeason records, a pure link between a season
 * id and a production id plus audit fields. The pairs are consumed by the inherited
 * CsvDataBuilder.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_5
{
    public class SeasonProductionDataBuilder : CsvDataBuilder<ts_DataProductionInSeason>
    {
        protected override Tuple<string, Func<ts_DataProductionInSeason, object>>[] InitializeFunctions()
        {
            // There are four entries (2 + 2). Neither id goes through any conversion, and there is
            // no text column, so ConvertLineBreaks is not used in this builder.
            return new Tuple<string, Func<ts_DataProductionInSeason, object>>[2 + 2]
            {
                Tuple.Create<string, Func<ts_DataProductionInSeason, object>>("SeasonId", (ts_DataProductionInSeason data) => data.SeasonId),
                Tuple.Create<string, Func<ts_DataProductionInSeason, object>>("ProductionId", (ts_DataProductionInSeason data) => data.ProductionId),
                Tuple.Create<string, Func<ts_DataProductionInSeason, object>>("LastModifiedOn", (ts_DataProductionInSeason production) => ExportHelper.GetInvariantLongDate(production.LastModified)),
                Tuple.Create<string, Func<ts_DataProductionInSeason, object>>("LastModifiedBy", (ts_DataProductionInSeason production) => ExportHelper.GetUserName(production.UserModified))
            };
        }
    }
}

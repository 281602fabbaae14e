/*
 * Defines the CSV 1.5 columns for ts_DataSeason records: id, name, the season's date range and
 * audit fields. The class returns the pairs that the inherited CsvDataBuilder consumes.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_5
{
    public class SeasonDataBuilder : CsvDataBuilder<ts_DataSeason>
    {
        protected override Tuple<string, Func<ts_DataSeason, object>>[] InitializeFunctions()
        {
            // There are six entries (4 + 2). The End header reads the Ende property. Both range
            // dates go through the same GetInvariantLongDate used for LastModifiedOn, so all three
            // date columns share one format.
            return new Tuple<string, Func<ts_DataSeason, object>>[4 + 2]
            {
                Tuple.Create<string, Func<ts_DataSeason, object>>("SeasonId", (ts_DataSeason season) => season.SeasonId),
                Tuple.Create<string, Func<ts_DataSeason, object>>("Name", (ts_DataSeason season) => ExportHelper.ConvertLineBreaks(season.Name)),
                Tuple.Create<string, Func<ts_DataSeason, object>>("Start", (ts_DataSeason season) => ExportHelper.GetInvariantLongDate(season.Start)),
                Tuple.Create<string, Func<ts_DataSeason, object>>("End", (ts_DataSeason season) => ExportHelper.GetInvariantLongDate(season.Ende)),
                Tuple.Create<string, Func<ts_DataSeason, object>>("LastModifiedOn", (ts_DataSeason production) => ExportHelper.GetInvariantLongDate(production.LastModified)),
                Tuple.Create<string, Func<ts_DataSeason, object>>("LastModifiedBy", (ts_DataSeason production) => ExportHelper.GetUserName(production.UserModified))
            };
        }
    }
}

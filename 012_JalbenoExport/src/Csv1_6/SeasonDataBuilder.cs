/*
 * Turns ts_DataSeason records into six export values through CsvDataBuilder: the id, the converted
 * name, the start and end dates, and the last-change date and user.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_6
{
    public class SeasonDataBuilder : CsvDataBuilder<ts_DataSeason>
    {
        protected override Tuple<string, Func<ts_DataSeason, object>>[] InitializeFunctions()
        {
            // Start, End and LastModifiedOn all pass through GetInvariantLongDate, so the three
            // dates share one format. End is read from the Ende property, and size 6 must match
            // the entries.
            return new Tuple<string, Func<ts_DataSeason, object>>[6]
            {
                new Tuple<string, Func<ts_DataSeason, object>>("SeasonId", season => season.SeasonId),
                new Tuple<string, Func<ts_DataSeason, object>>("Name", season => season.Name.ConvertLineBreaks()),
                new Tuple<string, Func<ts_DataSeason, object>>("Start", season => season.Start.GetInvariantLongDate()),
                new Tuple<string, Func<ts_DataSeason, object>>("End", season => season.Ende.GetInvariantLongDate()),
                new Tuple<string, Func<ts_DataSeason, object>>("LastModifiedOn", production => production.LastModified.GetInvariantLongDate()),
                new Tuple<string, Func<ts_DataSeason, object>>("LastModifiedBy", production => production.UserModified.GetUserName())
            };
        }
    }
}

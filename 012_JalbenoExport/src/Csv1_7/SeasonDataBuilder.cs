/*
 * Maps ts_DataSeason records to six export values for the CsvDataBuilder base: the season id, its
 * name with line breaks converted, its start and end dates, and its last-change date and user.
 */
namespace Jalbeno.Export.Csv1_7;

using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;
using System;

public class SeasonDataBuilder : CsvDataBuilder<ts_DataSeason>
{
    protected override Tuple<string, Func<ts_DataSeason, object>>[] InitializeFunctions()
    {
        // All three dates go through GetInvariantLongDate, so Start, End and LastModifiedOn share
        // one format. The "End" value is read from the Ende property.
        return new[]
               {
                   Tuple.Create<string, Func<ts_DataSeason, object>>("SeasonId", season => season.SeasonId),
                   Tuple.Create<string, Func<ts_DataSeason, object>>("Name", season => season.Name.ConvertLineBreaks()),
                   Tuple.Create<string, Func<ts_DataSeason, object>>("Start", season => season.Start.GetInvariantLongDate()),
                   Tuple.Create<string, Func<ts_DataSeason, object>>("End", season => season.Ende.GetInvariantLongDate()),
                   Tuple.Create<string, Func<ts_DataSeason, object>>("LastModifiedOn", production => production.LastModified.GetInvariantLongDate()),
                   Tuple.Create<string, Func<ts_DataSeason, object>>("LastModifiedBy", production => production.UserModified.GetUserName()),
               };
    }
}

/*
 * Describes the season CSV: each pair names a column and reads its value from one ts_DataSeason.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;
namespace Jalbeno.Export.Csv1_1
{
    public class SeasonDataBuilder : CsvDataBuilder<ts_DataSeason>
    {
        protected override Tuple<string, Func<ts_DataSeason, object>>[] InitializeFunctions()
        {
            // Start, End and LastModifiedOn all use GetInvariantLongDate, so every date cell in
            // this file is formatted the same way. End is read from the field Ende, and Name is
            // passed through ConvertLineBreaks.
            return new []
            {
                new Tuple<string, Func<ts_DataSeason, object>>("SeasonId", season => season.SeasonId),
                new Tuple<string, Func<ts_DataSeason, object>>("Name", season => ExportHelper.ConvertLineBreaks(season.Name)),
                new Tuple<string, Func<ts_DataSeason, object>>("Start", season => ExportHelper.GetInvariantLongDate(season.Start)),
                new Tuple<string, Func<ts_DataSeason, object>>("End", season => ExportHelper.GetInvariantLongDate(season.Ende)),
                new Tuple<string, Func<ts_DataSeason, object>>("LastModifiedOn", production => ExportHelper.GetInvariantLongDate(production.LastModified)),
                new Tuple<string, Func<ts_DataSeason, object>>("LastModifiedBy", production => ExportHelper.GetUserName(production.UserModified)),
            };
        }
    }
}

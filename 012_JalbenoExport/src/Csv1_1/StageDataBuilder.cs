/*
 * Exports stages, read from ts_DataLocation records, as CSV columns defined by header and selector
 * pairs.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_1
{
    public class StageDataBuilder : CsvDataBuilder<ts_DataLocation>
    {
        protected override Tuple<string, Func<ts_DataLocation, object>>[] InitializeFunctions()
        {
            // StageId comes from LocationId and Seats from Plaeze. ExternalStageId ignores the
            // record and is 0 in every row, so the column is present but carries no per-stage
            // value.
            return new[]
            {
                new Tuple<string, Func<ts_DataLocation, object>>("StageId", data => data.LocationId),
                new Tuple<string, Func<ts_DataLocation, object>>("Name", data => ExportHelper.ConvertLineBreaks(data.Name)),
                new Tuple<string, Func<ts_DataLocation, object>>("Sort", data => data.Sort),
                new Tuple<string, Func<ts_DataLocation, object>>("ExternalStageId", data => 0),
                new Tuple<string, Func<ts_DataLocation, object>>("Seats", data => data.Plaeze),
                new Tuple<string, Func<ts_DataLocation, object>>("LastModifiedOn", data => ExportHelper.GetInvariantLongDate(data.LastModified)),
                new Tuple<string, Func<ts_DataLocation, object>>("LastModifiedBy", data => ExportHelper.GetUserName(data.UserModified)),
            };
        }
    }
}

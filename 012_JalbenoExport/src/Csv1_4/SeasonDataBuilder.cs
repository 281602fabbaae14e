/*
 * Produces six CSV columns for each ts_DataSeason: the id, the name, the start and end, and the
 * modification date and user. All three date values, including the season bounds, pass through
 * GetInvariantLongDate and so share one formatting path.
 */
using System;

using Jalbeno.Core.Export;
using Jalbeno.Export.Csv;
using Jalbeno.DataClasses.Dispo;


namespace Jalbeno.Export.Csv1_4
{
    public class SeasonDataBuilder : CsvDataBuilder<ts_DataSeason>
    {
        override protected Tuple<String, Func<ts_DataSeason, Object>>[] InitializeFunctions()
        {
            // Start reads Start and End reads Ende. A season row therefore carries its date range
            // and its edit timestamp through the same helper.
            return new[]
            {
                // I01
                new Tuple<String, Func<ts_DataSeason, object>>("SeasonId",
                    season => season.SeasonId),
           
                // I02
                new Tuple<String, Func<ts_DataSeason, object>>("Name",
                    season => ExportHelper.ConvertLineBreaks(season.Name)),

                // I03
                new Tuple<String, Func<ts_DataSeason, object>>("Start",
                    season => ExportHelper.GetInvariantLongDate(season.Start)),
     
                // I04
                new Tuple<String, Func<ts_DataSeason, object>>("End",
                    season => ExportHelper.GetInvariantLongDate(season.Ende)),

                // i04
                new Tuple<String, Func<ts_DataSeason, object>>("LastModifiedOn",
                    production => ExportHelper.GetInvariantLongDate(production.LastModified)),
                
                // I05
                new Tuple<String, Func<ts_DataSeason, object>>("LastModifiedBy",
                    production => ExportHelper.GetUserName(production.UserModified)),
            };
        }
    }

}

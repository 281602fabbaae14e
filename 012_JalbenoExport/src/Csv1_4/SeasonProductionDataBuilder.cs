/*
 * Exports the link between seasons and productions. Each ts_DataProductionInSeason becomes a row
 * holding its season id, its production id, and the last modification date and user.
 */
using System;

using Jalbeno.Core.Export;
using Jalbeno.Export.Csv;
using Jalbeno.DataClasses.Dispo;


namespace Jalbeno.Export.Csv1_4
{
    public class SeasonProductionDataBuilder : CsvDataBuilder<ts_DataProductionInSeason>
    {
        override protected Tuple<String, Func<ts_DataProductionInSeason, Object>>[] InitializeFunctions()
        {
            // Returns four pairs. The two ids are boxed as read, while the date and user columns
            // go through the ExportHelper formatters.
            return new[]
            {
                // i1
                new Tuple<String, Func<ts_DataProductionInSeason, object>>(
                    "SeasonId",
                    data => data.SeasonId),
           
                // i2
                new Tuple<String, Func<ts_DataProductionInSeason, object>>(
                    "ProductionId",
                    data => data.ProductionId),

                // I5
                new Tuple<String, Func<ts_DataProductionInSeason, object>>("LastModifiedOn",
                    production => ExportHelper.GetInvariantLongDate(production.LastModified)),

                // I6
                new Tuple<String, Func<ts_DataProductionInSeason, object>>("LastModifiedBy",
                    production => ExportHelper.GetUserName(production.UserModified)),
            };
        }
    }

}

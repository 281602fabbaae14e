/*
 * Supplies the column layout for exporting seasons to CSV as header and selector pairs that the
 * CsvDataBuilder base works from. Each season yields its id, a name with converted line breaks,
 * its start and end dates and the usual modification audit fields.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.Export.Csv;
using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.Export.Csv1_2
{
    /// <summary>
    ///     Builds a CSV import file for season data.
    /// </summary>
    public class SeasonDataBuilder : CsvDataBuilder<ts_DataSeason>
    {
        #region Methods

        /// <summary>
        ///     Defines the CSV columns to build for an entity.
        /// </summary>
        /// <returns>
        ///     The CSV column functions.
        /// </returns>
        protected override Tuple<string, Func<ts_DataSeason, object>>[] InitializeFunctions()
        {
            // Start, End and LastModifiedOn all go through ExportHelper.GetInvariantLongDate, so
            // every date column shares one format. The End column reads the property Ende, and
            // SeasonId is passed through unchanged.
            return
                new[]
                {
                    new Tuple<string, Func<ts_DataSeason, object>>("SeasonId", season => season.SeasonId),
                    new Tuple<string, Func<ts_DataSeason, object>>("Name", season => ExportHelper.ConvertLineBreaks(season.Name)),
                    new Tuple<string, Func<ts_DataSeason, object>>("Start", season => ExportHelper.GetInvariantLongDate(season.Start)),
                    new Tuple<string, Func<ts_DataSeason, object>>("End", season => ExportHelper.GetInvariantLongDate(season.Ende)),
                    new Tuple<string, Func<ts_DataSeason, object>>("LastModifiedOn", production => ExportHelper.GetInvariantLongDate(production.LastModified)),
                    new Tuple<string, Func<ts_DataSeason, object>>("LastModifiedBy", production => ExportHelper.GetUserName(production.UserModified))
                };
        }

        #endregion
    }
}

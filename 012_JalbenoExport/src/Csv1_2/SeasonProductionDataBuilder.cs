using System;
using Jalbeno.Core.Export;
using Jalbeno.Export.Csv;
using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.Export.Csv1_2
{
    /// <summary>
    ///     Builds a CSV import file for season to production assignment data.
    /// </summary>
    public class SeasonProductionDataBuilder : CsvDataBuilder<ts_DataProductionInSeason>
    {
        #region Methods

        /// <summary>
        ///     Defines the CSV columns to build for an entity.
        /// </summary>
        /// <returns>
        ///     The CSV column functions.
        /// </returns>
        protected override Tuple<string, Func<ts_DataProductionInSeason, object>>[] InitializeFunctions()
        {
            // This is a link table, so each row pairs one SeasonId with one ProductionId. Apart
            // from the ids, it carries only the modification timestamp and the user. The column
            // order is part of the import format and must match the other builders' id
            // conventions.
            return
                new[]
                {
                    new Tuple<string, Func<ts_DataProductionInSeason, object>>("SeasonId", data => data.SeasonId),
                    new Tuple<string, Func<ts_DataProductionInSeason, object>>("ProductionId", data => data.ProductionId),
                    new Tuple<string, Func<ts_DataProductionInSeason, object>>("LastModifiedOn", production => ExportHelper.GetInvariantLongDate(production.LastModified)),
                    new Tuple<string, Func<ts_DataProductionInSeason, object>>("LastModifiedBy", production => ExportHelper.GetUserName(production.UserModified))
                };
        }

        #endregion
    }
}

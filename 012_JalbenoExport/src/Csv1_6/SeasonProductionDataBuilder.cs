/*
 * Exports ts_DataProductionInSeason records, each pairing a season id with a production id, as
 * four values: the two ids plus the last-change date and user.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_6
{
    /// <summary>
    /// Handles the export of season-productions.
    /// </summary>
    public class SeasonProductionDataBuilder : CsvDataBuilder<ts_DataProductionInSeason>
    {
        /// <summary>
		/// Initializes the array of <see cref="Tuple{T1,T2}" />.
		/// </summary>
		/// <returns>
		/// Initialized array of <see cref="Tuple{T1,T2}" />.
		/// </returns>
		protected override Tuple<string, Func<ts_DataProductionInSeason, object>>[] InitializeFunctions()
		{
			// The implicitly typed array accepts the mix of new Tuple and Tuple.Create because
			// both yield the same Tuple<string, Func<...>> type. The id lambdas return the
			// properties unformatted, while the change fields use the shared date and user
			// helpers.
			return new[]
				{
					new Tuple<string, Func<ts_DataProductionInSeason, object>>(
						"SeasonId", data => data.SeasonId
						),
					new Tuple<string, Func<ts_DataProductionInSeason, object>>(
						"ProductionId", data => data.ProductionId
						),
                    Tuple.Create<string, Func<ts_DataProductionInSeason, object>>(
                        "LastModifiedOn", production => production.LastModified.GetInvariantLongDate()),
                    Tuple.Create<string, Func<ts_DataProductionInSeason, object>>(
                        "LastModifiedBy", production => production.UserModified.GetUserName())
				};
		}
    }
}

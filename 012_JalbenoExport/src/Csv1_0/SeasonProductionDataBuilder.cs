/*
 * Builds the link rows between seasons and productions. Each ts_DataProductionInSeason yields its
 * season id and production id plus the last modified date and user, paired with the column names
 * from SeasonProductionFileSchema.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_0
{
	public class SeasonProductionDataBuilder : CsvDataBuilder<ts_DataProductionInSeason>
	{
		#region overrides of CsvDataBuilder<ts_DataProductionInSeason>

		/// <summary>
		/// Initializes the function list.
		/// </summary>
		/// <returns>A list with tuples combining field names and return types with their methods.</returns>
		protected override Tuple<string, Func<ts_DataProductionInSeason, dynamic>>[] InitializeFunctions()
		{
			// The two id columns are written as read, with no conversion. Only the date and user
			// columns are formatted, through GetInvariantLongDate and GetUserName.
			var funcs = new[]
			{
				new Tuple<string, Func<ts_DataProductionInSeason, dynamic>>(
					SeasonProductionFileSchema.SeasonIdField.Name, data => data.SeasonId),
				new Tuple<string, Func<ts_DataProductionInSeason, dynamic>>(
					SeasonProductionFileSchema.ProductionIdField.Name, data => data.ProductionId),
				new Tuple<string, Func<ts_DataProductionInSeason, dynamic>>(
					SeasonProductionFileSchema.LastModifiedField.Name,
					production => production.LastModified.GetInvariantLongDate()),
				new Tuple<string, Func<ts_DataProductionInSeason, dynamic>>(
					SeasonProductionFileSchema.LastModifiedByField.Name,
					production => production.UserModified.GetUserName())
			};
			
			return funcs;
		}

		#endregion
	}
}

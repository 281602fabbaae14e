/*
 * Supplies the season CSV columns from SeasonFileSchema, each with a selector that reads a
 * ts_DataSeason row. The InitializeFunctions override returns these pairs as an array.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_0
{
	public class SeasonDataBuilder : CsvDataBuilder<ts_DataSeason>
	{
		#region overrides of CSVDataBuilder

		/// <summary>
		/// Initializes the function list.
		/// </summary>
		/// <returns>A list with tuples combining field names and return types with their methods.</returns>
		protected override Tuple<string, Func<ts_DataSeason, dynamic>>[] InitializeFunctions()
		{
			// The start date, the end date (read from Ende) and LastModified all go through
			// GetInvariantLongDate, so every date column is formatted by the same call. The name
			// goes through ConvertLineBreaks and the modifying user through GetUserName.
			var funcs = new[]
			{
				new Tuple<string, Func<ts_DataSeason, dynamic>>(
					SeasonFileSchema.SeasonIdField.Name,
					season => season.SeasonId),
				new Tuple<string, Func<ts_DataSeason, dynamic>>(
					SeasonFileSchema.NameField.Name,
					season => season.Name.ConvertLineBreaks()),
				new Tuple<string, Func<ts_DataSeason, dynamic>>(
					SeasonFileSchema.StartField.Name,
					season => season.Start.GetInvariantLongDate()),
				new Tuple<string, Func<ts_DataSeason, dynamic>>(
					SeasonFileSchema.EndField.Name,
					season => season.Ende.GetInvariantLongDate()),
				new Tuple<string, Func<ts_DataSeason, dynamic>>(
					SeasonFileSchema.LastModifiedField.Name,
					production => production.LastModified.GetInvariantLongDate()),
				new Tuple<string, Func<ts_DataSeason, dynamic>>(
					SeasonFileSchema.LastModifiedByField.Name,
					production => production.UserModified.GetUserName())
			};

			return funcs;
		}

		#endregion
	}
}

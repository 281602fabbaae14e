/*
 * Turns ts_DataLocation rows into stage CSV rows. Each StageFileSchema column name is paired with
 * a selector in the array that the InitializeFunctions override returns.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_0
{
	public class StageDataBuilder : CsvDataBuilder<ts_DataLocation>
	{
		#region overrides of CSVDataBuilder

		/// <summary>
		/// Initializes the function list.
		/// </summary>
		/// <returns>A list with tuples combining field names and return types with their methods.</returns>
		protected override Tuple<string, Func<ts_DataLocation, dynamic>>[] InitializeFunctions()
		{
			// The stage id is read from LocationId and the seats column from Plaeze. The external
			// stage column is the constant 0 for every row, whatever the location holds.
			var funcs = new[]
			{
				new Tuple<string, Func<ts_DataLocation, dynamic>>(
					StageFileSchema.StageIdField.Name,
					data => data.LocationId),
				new Tuple<string, Func<ts_DataLocation, dynamic>>(
					StageFileSchema.NameField.Name,
					data => data.Name.ConvertLineBreaks()),
				new Tuple<string, Func<ts_DataLocation, dynamic>>(
					StageFileSchema.SortField.Name,
					data => data.Sort),
				new Tuple<string, Func<ts_DataLocation, dynamic>>(
					StageFileSchema.ExternalStageField.Name,
					data => 0),
				new Tuple<string, Func<ts_DataLocation, dynamic>>(
					StageFileSchema.SeatsField.Name,
					data => data.Plaeze),
				new Tuple<string, Func<ts_DataLocation, dynamic>>(
					StageFileSchema.LastModifiedField.Name,
					production => production.LastModified.GetInvariantLongDate()),
				new Tuple<string, Func<ts_DataLocation, dynamic>>(
					StageFileSchema.LastModifiedByField.Name,
					production => production.UserModified.GetUserName())
			};

			// Sort is written as read. Only the name, date and user columns pass through
			// conversion calls.
			return funcs;
		}

		#endregion
	}
}

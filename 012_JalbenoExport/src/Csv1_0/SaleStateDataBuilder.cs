/*
 * Maps each ts_DataSaleState row to the sale state CSV columns named in SaleStateFileSchema. The
 * InitializeFunctions override returns them as an array of column name and selector pairs.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_0
{
	public class SaleStateDataBuilder : CsvDataBuilder<ts_DataSaleState>
	{
		#region overrides of CsvDataBuilder<ts_DataSaleState>

		/// <summary>
		/// Initializes the function list.
		/// </summary>
		/// <returns>A list with tuples combining field names and return types with their methods.</returns>
		protected override Tuple<string, Func<ts_DataSaleState, dynamic>>[] InitializeFunctions()
		{
			// Each lambda is cast to Func<ts_DataSaleState, dynamic> because a lambda has no type
			// of its own, and without the cast Tuple.Create could not infer its second type
			// argument. The invariant name column is read from EnglishName, and all three text
			// columns pass through ConvertLineBreaks.
			var funcs = new[]
			{
				Tuple.Create(SaleStateFileSchema.SaleStateIdField.Name,
					(Func<ts_DataSaleState, dynamic>) (saleState => saleState.SaleStateId)),
				Tuple.Create(SaleStateFileSchema.ShortNameField.Name,
					(Func<ts_DataSaleState, dynamic>) (saleState => saleState.ShortName.ConvertLineBreaks())),
				Tuple.Create(SaleStateFileSchema.NameField.Name,
					(Func<ts_DataSaleState, dynamic>) (saleState => saleState.Name.ConvertLineBreaks())),
				Tuple.Create(SaleStateFileSchema.InvariantNameField.Name,
					(Func<ts_DataSaleState, dynamic>) (saleState => saleState.EnglishName.ConvertLineBreaks())),
				Tuple.Create(SaleStateFileSchema.LastModifiedField.Name,
					(Func<ts_DataSaleState, dynamic>) (data => data.LastModified.GetInvariantLongDate())),
				Tuple.Create(SaleStateFileSchema.LastModifiedByField.Name,
					(Func<ts_DataSaleState, dynamic>) (data => data.UserModified.GetUserName()))
			};

			return funcs;
		}

		#endregion
	}
}

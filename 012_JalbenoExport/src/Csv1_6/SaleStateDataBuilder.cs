/*
 * Exports ts_DataSaleState records: InitializeFunctions returns six label and selector pairs, with
 * the three name fields passed through ConvertLineBreaks and the change date and user formatted by
 * the shared helpers.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_6
{
    /// <summary>
    /// Handles the export of sale states.
    /// </summary>
    public class SaleStateDataBuilder : CsvDataBuilder<ts_DataSaleState>
    {
        /// <summary>
		/// Initializes the array of <see cref="Tuple{T1,T2}" />.
		/// </summary>
		/// <returns>
		/// Initialized array of <see cref="Tuple{T1,T2}" />.
		/// </returns>
		protected override Tuple<string, Func<ts_DataSaleState, object>>[] InitializeFunctions()
		{
			// The array type is inferred from its elements, so unlike the sized arrays no count
			// has to be kept in step. Tuple.Create needs its explicit type arguments because an
			// untyped lambda leaves nothing to infer the Func type from. InvariantName is read
			// from EnglishName.
			return new[]
				{
					Tuple.Create<string, Func<ts_DataSaleState, object>>(
						"SaleStateId", saleState => saleState.SaleStateId),
					Tuple.Create<string, Func<ts_DataSaleState, object>>(
						"ShortName", saleState => saleState.ShortName.ConvertLineBreaks()),
					Tuple.Create<string, Func<ts_DataSaleState, object>>(
						"Name", saleState => saleState.Name.ConvertLineBreaks()),
					Tuple.Create<string, Func<ts_DataSaleState, object>>(
						"InvariantName", saleState => saleState.EnglishName.ConvertLineBreaks()),
                    Tuple.Create<string, Func<ts_DataSaleState, object>>(
                        "LastModifiedOn", data => data.LastModified.GetInvariantLongDate()),
                    Tuple.Create<string, Func<ts_DataSaleState, object>>(
                        "LastModifiedBy", data => data.UserModified.GetUserName())
				};
		}
    }
}

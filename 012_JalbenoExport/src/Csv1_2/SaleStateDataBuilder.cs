/*
 * Describes how a sale state record becomes a CSV row, with one header and one selector per column
 * returned from InitializeFunctions to the CsvDataBuilder base. The three name columns pass
 * through ExportHelper.ConvertLineBreaks, and the audit columns use the shared date and user
 * helpers.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.Export.Csv;
using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.Export.Csv1_2
{
    /// <summary>
    ///     Builds a CSV import file for sale state data.
    /// </summary>
    public class SaleStateDataBuilder : CsvDataBuilder<ts_DataSaleState>
    {
        #region Methods

        /// <summary>
        ///     Defines the CSV columns to build for an entity.
        /// </summary>
        /// <returns>
        ///     The CSV column functions.
        /// </returns>
        protected override Tuple<string, Func<ts_DataSaleState, object>>[] InitializeFunctions()
        {
            // The InvariantName column reads EnglishName, while ShortName and Name map to the
            // properties of the same name. SaleStateId is returned as is, with no helper applied.
            return
                new[]
                {
                    Tuple.Create<string, Func<ts_DataSaleState, object>>("SaleStateId", saleState => saleState.SaleStateId),
                    Tuple.Create<string, Func<ts_DataSaleState, object>>("ShortName", saleState => ExportHelper.ConvertLineBreaks(saleState.ShortName)),
                    Tuple.Create<string, Func<ts_DataSaleState, object>>("Name", saleState => ExportHelper.ConvertLineBreaks(saleState.Name)),
                    Tuple.Create<string, Func<ts_DataSaleState, object>>("InvariantName", saleState => ExportHelper.ConvertLineBreaks(saleState.EnglishName)),
                    Tuple.Create<string, Func<ts_DataSaleState, object>>("LastModifiedOn", data => ExportHelper.GetInvariantLongDate(data.LastModified)),
                    Tuple.Create<string, Func<ts_DataSaleState, object>>("LastModifiedBy", data => ExportHelper.GetUserName(data.UserModified))
                };
        }

        #endregion
    }
}

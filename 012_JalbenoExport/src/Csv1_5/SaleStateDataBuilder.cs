/*
 * Defines the CSV 1.5 columns for ts_DataSaleState records, mapping ids and three text names plus
 * audit fields. The class hands header and extractor pairs to the inherited CsvDataBuilder.
 */
using System;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;
using Jalbeno.Core.Export;

namespace Jalbeno.Export.Csv1_5
{
    public class SaleStateDataBuilder : CsvDataBuilder<ts_DataSaleState>
    {
        protected override Tuple<string, Func<ts_DataSaleState, object>>[] InitializeFunctions()
        {
            // There are six entries (4 + 2). The InvariantName header reads EnglishName, so that
            // property feeds a column whose header carries a different name. All three text
            // columns, ShortName, Name and InvariantName, pass through ConvertLineBreaks. The id
            // is returned unchanged.
            return new Tuple<string, Func<ts_DataSaleState, object>>[4 + 2]
            {
                Tuple.Create<string, Func<ts_DataSaleState, object>>("SaleStateId", (ts_DataSaleState saleState) => saleState.SaleStateId),
                Tuple.Create<string, Func<ts_DataSaleState, object>>("ShortName", (ts_DataSaleState saleState) => ExportHelper.ConvertLineBreaks(saleState.ShortName)),
                Tuple.Create<string, Func<ts_DataSaleState, object>>("Name", (ts_DataSaleState saleState) => ExportHelper.ConvertLineBreaks(saleState.Name)),
                Tuple.Create<string, Func<ts_DataSaleState, object>>("InvariantName", (ts_DataSaleState saleState) => ExportHelper.ConvertLineBreaks(saleState.EnglishName)),
                Tuple.Create<string, Func<ts_DataSaleState, object>>("LastModifiedOn", (ts_DataSaleState data) => ExportHelper.GetInvariantLongDate(data.LastModified)),
                Tuple.Create<string, Func<ts_DataSaleState, object>>("LastModifiedBy", (ts_DataSaleState data) => ExportHelper.GetUserName(data.UserModified))
            };
        }
    }
}

/*
 * Maps sale-state records to CSV columns by pairing each header with a selector over one
 * ts_DataSaleState.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_1
{
    public class SaleStateDataBuilder : CsvDataBuilder<ts_DataSaleState>
    {
        protected override Tuple<string, Func<ts_DataSaleState, object>>[] InitializeFunctions()
        {
            // All three names pass through ConvertLineBreaks before export. The InvariantName
            // column is filled from EnglishName, so the English text is exported as the invariant
            // name. The date and the user go through the same last-modified helpers that the other
            // builders here use.
            return new []
                {
                    Tuple.Create<string, Func<ts_DataSaleState, object>>("SaleStateId", saleState => saleState.SaleStateId),
                    Tuple.Create<string, Func<ts_DataSaleState, object>>("ShortName", saleState => ExportHelper.ConvertLineBreaks(saleState.ShortName)),
                    Tuple.Create<string, Func<ts_DataSaleState, object>>("Name", saleState => ExportHelper.ConvertLineBreaks(saleState.Name)),
                    Tuple.Create<string, Func<ts_DataSaleState, object>>("InvariantName", saleState => ExportHelper.ConvertLineBreaks(saleState.EnglishName)),
                    Tuple.Create<string, Func<ts_DataSaleState, object>>("LastModifiedOn", data => ExportHelper.GetInvariantLongDate(data.LastModified)),
                    Tuple.Create<string, Func<ts_DataSaleState, object>>("LastModifiedBy", data => ExportHelper.GetUserName(data.UserModified))
                };
        }
    }
}

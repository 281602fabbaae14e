/*
 * Supplies the CSV column definitions for sale states. Each tuple names a column and gives a
 * selector over ts_DataSaleState. The three text fields pass through ConvertLineBreaks, and the
 * date and user fields go through the shared export helpers.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_8;

public class SaleStateDataBuilder : CsvDataBuilder<ts_DataSaleState>
{
    protected override Tuple<string, Func<ts_DataSaleState, object>>[] InitializeFunctions()
    {
        // The explicit type on each tuple lets new[] infer the array type. EnglishName is written
        // under the column InvariantName.
        return new[]
        {
            new Tuple<string, Func<ts_DataSaleState, object>>("SaleStateId",
                saleState => saleState.SaleStateId),
            new Tuple<string, Func<ts_DataSaleState, object>>("ShortName",
                saleState => ExportHelper.ConvertLineBreaks(saleState.ShortName)),
            new Tuple<string, Func<ts_DataSaleState, object>>("Name",
                saleState => ExportHelper.ConvertLineBreaks(saleState.Name)),
            new Tuple<string, Func<ts_DataSaleState, object>>("InvariantName",
                saleState => ExportHelper.ConvertLineBreaks(saleState.EnglishName)),
            new Tuple<string, Func<ts_DataSaleState, object>>("LastModifiedOn",
                data => ExportHelper.GetInvariantLongDate(data.LastModified)),
            new Tuple<string, Func<ts_DataSaleState, object>>("LastModifiedBy",
                data => ExportHelper.GetUserName(data.UserModified))
        };
    }
}

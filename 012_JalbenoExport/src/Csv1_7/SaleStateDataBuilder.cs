/*
 * Builds the export mapping for ts_DataSaleState records: the sale state id, three text values,
 * and the last-change date and user, each paired with a name string for the CsvDataBuilder base.
 */
namespace Jalbeno.Export.Csv1_7;

using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;
using System;

public class SaleStateDataBuilder : CsvDataBuilder<ts_DataSaleState>
{
    protected override Tuple<string, Func<ts_DataSaleState, object>>[] InitializeFunctions()
    {
        // Tuple.Create with explicit type arguments lets new[] infer the array type. The helpers
        // are called in extension-method form. "InvariantName" is read from EnglishName, and every
        // text value passes through ConvertLineBreaks.
        return new[]
               {
                   Tuple.Create<string, Func<ts_DataSaleState, object>>("SaleStateId", saleState => saleState.SaleStateId),
                   Tuple.Create<string, Func<ts_DataSaleState, object>>("ShortName", saleState => saleState.ShortName.ConvertLineBreaks()),
                   Tuple.Create<string, Func<ts_DataSaleState, object>>("Name", saleState => saleState.Name.ConvertLineBreaks()),
                   Tuple.Create<string, Func<ts_DataSaleState, object>>("InvariantName", saleState => saleState.EnglishName.ConvertLineBreaks()),
                   Tuple.Create<string, Func<ts_DataSaleState, object>>("LastModifiedOn", data => data.LastModified.GetInvariantLongDate()),
                   Tuple.Create<string, Func<ts_DataSaleState, object>>("LastModifiedBy", data => data.UserModified.GetUserName()),
               };
    }
}

/*
 * Lists the six CSV columns written for ts_DataSaleState records: the id, three text names, and
 * the modification date and user. Every text column passes through ExportHelper.ConvertLineBreaks,
 * and only the id is written as read.
 */
using System;

using Jalbeno.Core.Export;
using Jalbeno.Export.Csv;
using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.Export.Csv1_4
{
    public class SaleStateDataBuilder : CsvDataBuilder<ts_DataSaleState>
    {
        override protected Tuple<String, Func<ts_DataSaleState, Object>>[] InitializeFunctions()
        {
            // Tuple.Create with explicit type arguments builds the same Tuple type that the other
            // builders create with new. The InvariantName column is filled from EnglishName, while
            // ShortName and Name come from the properties of the same names.
            return new[]
            {
                // S1
                Tuple.Create<String, Func<ts_DataSaleState, Object>>("SaleStateId",
                    saleState =>  saleState.SaleStateId),
           
                // S2
                Tuple.Create<String, Func<ts_DataSaleState, Object>>("ShortName",
                    saleState => ExportHelper.ConvertLineBreaks(saleState.ShortName)),

                // S3
                Tuple.Create<String, Func<ts_DataSaleState, Object>>("Name",
                    saleState => ExportHelper.ConvertLineBreaks(saleState.Name)),
     
                // S4
                Tuple.Create<String, Func<ts_DataSaleState, Object>>("InvariantName",
                    saleState => ExportHelper.ConvertLineBreaks(saleState.EnglishName)),
                
                // S5
                Tuple.Create<String, Func<ts_DataSaleState, Object>>("LastModifiedOn",
                    data => ExportHelper.GetInvariantLongDate(data.LastModified)),
                
                // S6
                Tuple.Create<String, Func<ts_DataSaleState, Object>>("LastModifiedBy",
                    data => ExportHelper.GetUserName(data.UserModified))
            };
        }
    }

}

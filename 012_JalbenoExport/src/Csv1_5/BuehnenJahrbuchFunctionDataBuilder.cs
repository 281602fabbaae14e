/*
 * Lists the CSV columns for a function record: its id, the SubdivisionId it sits under, its name
 * and sort value, the SortByGender flag, and the modification date and user. The pairs are handed
 * to CsvDataBuilder in that order.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_5;

public class BuehnenJahrbuchFunctionDataBuilder
    : CsvDataBuilder<ts_DataBuehnenJahrbuchFunction>
{
    protected override Tuple<string, Func<ts_DataBuehnenJahrbuchFunction, object>>[] InitializeFunctions()
    {
        // SortByGender is the only column here converted with ConvertBoolToString. Name stays raw,
        // as in the other BuehnenJahrbuch builders, and SubdivisionId and Sort are passed through
        // as read.
        return new Tuple<string, Func<ts_DataBuehnenJahrbuchFunction, object>>[]
               {
                   Tuple.Create<string, Func<ts_DataBuehnenJahrbuchFunction, object>>(
                       "FunctionId",
                       data => data.FunctionId
                   ),
                   Tuple.Create<string, Func<ts_DataBuehnenJahrbuchFunction, object>>(
                       "SubdivisionId",
                       data => data.SubdivisionId
                   ),
                   Tuple.Create<string, Func<ts_DataBuehnenJahrbuchFunction, object>>(
                       "Name",
                       data => data.Name
                   ),
                   Tuple.Create<string, Func<ts_DataBuehnenJahrbuchFunction, object>>(
                       "Sort",
                       data => data.Sort
                   ),
                   Tuple.Create<string, Func<ts_DataBuehnenJahrbuchFunction, object>>(
                       "SortByGender",
                       data => ExportHelper.ConvertBoolToString(
                           data.SortByGender
                       )
                   ),
                   Tuple.Create<string, Func<ts_DataBuehnenJahrbuchFunction, object>>(
                       "LastModifiedOn",
                       data => ExportHelper.GetInvariantLongDate(
                           data.LastModified
                       )
                   ),
                   Tuple.Create<string, Func<ts_DataBuehnenJahrbuchFunction, object>>(
                       "LastModifiedBy",
                       data => ExportHelper.GetUserName(data.UserModified)
                   )
               };
    }
}

/*
 * Defines the CSV columns for BuehnenJahrbuch function records, with one lambda per header over
 * ts_DataBuehnenJahrbuchFunction. A function row carries its FunctionId, a SubdivisionId, Name,
 * Sort, a SortByGender flag, and the last-modified date and user.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_3;

public class BuehnenJahrbuchFunctionDataBuilder : CsvDataBuilder<ts_DataBuehnenJahrbuchFunction>
{
    protected override Tuple<string, Func<ts_DataBuehnenJahrbuchFunction, object>>[] InitializeFunctions()
    {
        // SortByGender is the only flag here and goes through ConvertBoolToString, like the flags
        // of the activity export. Name and Sort are passed on unchanged. The lambdas run only when
        // they are invoked, not when this array is built.
        return
        [
            Tuple.Create<string, Func<ts_DataBuehnenJahrbuchFunction, object>>(
                "FunctionId",
                data => data.FunctionId),

            Tuple.Create<string, Func<ts_DataBuehnenJahrbuchFunction, object>>(
                "SubdivisionId",
                data => data.SubdivisionId),

            Tuple.Create<string, Func<ts_DataBuehnenJahrbuchFunction, object>>(
                "Name",
                data => data.Name),

            Tuple.Create<string, Func<ts_DataBuehnenJahrbuchFunction, object>>(
                "Sort",
                data => data.Sort),

            Tuple.Create<string, Func<ts_DataBuehnenJahrbuchFunction, object>>(
                "SortByGender",
                data => data.SortByGender.ConvertBoolToString()),

            Tuple.Create<string, Func<ts_DataBuehnenJahrbuchFunction, object>>(
                "LastModifiedOn",
                data => data.LastModified.GetInvariantLongDate()),

            Tuple.Create<string, Func<ts_DataBuehnenJahrbuchFunction, object>>(
                "LastModifiedBy",
                data => data.UserModified.GetUserName())
        ];
    }
}

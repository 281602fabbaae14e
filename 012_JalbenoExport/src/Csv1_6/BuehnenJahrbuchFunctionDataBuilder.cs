/*
 * Defines the CSV columns for BuehnenJahrbuch functions. Each ts_DataBuehnenJahrbuchFunction
 * record yields its id, the SubdivisionId it belongs to, name, sort value, a gender sorting flag,
 * and the modification date and user.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_6;

public class BuehnenJahrbuchFunctionDataBuilder : CsvDataBuilder<ts_DataBuehnenJahrbuchFunction>
{
    protected override Tuple<string, Func<ts_DataBuehnenJahrbuchFunction, object>>[] InitializeFunctions()
    {
        return new Tuple<string, Func<ts_DataBuehnenJahrbuchFunction, object>>[]
        {
            Tuple.Create<string, Func<ts_DataBuehnenJahrbuchFunction, object>>("FunctionId", data => data.FunctionId),
            Tuple.Create<string, Func<ts_DataBuehnenJahrbuchFunction, object>>("SubdivisionId", data => data.SubdivisionId),
            Tuple.Create<string, Func<ts_DataBuehnenJahrbuchFunction, object>>("Name", data => data.Name),
            Tuple.Create<string, Func<ts_DataBuehnenJahrbuchFunction, object>>("Sort", data => data.Sort),
            Tuple.Create<string, Func<ts_DataBuehnenJahrbuchFunction, object>>("SortByGender", data => ExportHelper.ConvertBoolToString(data.SortByGender)),
            Tuple.Create<string, Func<ts_DataBuehnenJahrbuchFunction, object>>("LastModifiedOn", data => ExportHelper.GetInvariantLongDate(data.LastModified)),
            Tuple.Create<string, Func<ts_DataBuehnenJahrbuchFunction, object>>("LastModifiedBy", data => ExportHelper.GetUserName(data.UserModified))
        };            
    }
}

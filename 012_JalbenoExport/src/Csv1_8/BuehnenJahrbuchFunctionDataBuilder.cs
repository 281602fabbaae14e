/*
 * Defines the CSV columns for ts_DataBuehnenJahrbuchFunction records: the function ID, its
 * SubdivisionId, the name and sort value, a SortByGender flag, and the last-modified date and
 * user. It follows the same pattern as the department and form builders, returning heading and
 * extractor pairs from InitializeFunctions.
 */
using System;

using Jalbeno.Export.Csv;
using Jalbeno.Core.Export;

using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.Export.Csv1_8
{
    public class BuehnenJahrbuchFunctionDataBuilder : CsvDataBuilder<ts_DataBuehnenJahrbuchFunction>
    {
        protected override Tuple<string, Func<ts_DataBuehnenJahrbuchFunction, object>>[] InitializeFunctions()
        {
            // SortByGender is the only column here passed through ConvertBoolToString, while Name
            // and Sort are returned as stored.
            return new[]
                       {
                           Tuple.Create<string, Func<ts_DataBuehnenJahrbuchFunction, object>>("FunctionId", data => data.FunctionId),
                           Tuple.Create<string, Func<ts_DataBuehnenJahrbuchFunction, object>>("SubdivisionId", data => data.SubdivisionId),
                           Tuple.Create<string, Func<ts_DataBuehnenJahrbuchFunction, object>>("Name", data => data.Name),
                           Tuple.Create<string, Func<ts_DataBuehnenJahrbuchFunction, object>>("Sort", data => data.Sort),
                           Tuple.Create<string, Func<ts_DataBuehnenJahrbuchFunction, object>>("SortByGender", data => data.SortByGender.ConvertBoolToString()),

                           Tuple.Create<string, Func<ts_DataBuehnenJahrbuchFunction, object>>("LastModifiedOn", data => data.LastModified.GetInvariantLongDate()),
                           Tuple.Create<string, Func<ts_DataBuehnenJahrbuchFunction, object>>("LastModifiedBy", data => data.UserModified.GetUserName()),
                       };
        }
    }
}

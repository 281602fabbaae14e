/*
 * Defines the CSV columns for ts_DataBuehnenJahrbuchDepartment records: the ID, name and sort
 * value, then the last-modified date and user.
 */
using System;

using Jalbeno.Export.Csv;
using Jalbeno.Core.Export;

using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.Export.Csv1_8
{
    /// <summary>
    /// Declares no fields and only overrides InitializeFunctions.
    /// </summary>
    public class BuehnenJahrbuchDepartmentDataBuilder : CsvDataBuilder<ts_DataBuehnenJahrbuchDepartment>
    {
        protected override Tuple<string, Func<ts_DataBuehnenJahrbuchDepartment, object>>[] InitializeFunctions()
        {
            // Name is returned without ConvertLineBreaks, unlike the Name columns of
            // ActivityCategoryDataBuilder and BranchDataBuilder. Sort is passed through
            // unformatted.
            return new[]
                       {
                           Tuple.Create<string, Func<ts_DataBuehnenJahrbuchDepartment, object>>("DepartmentId", data => data.DepartmentId),
                           Tuple.Create<string, Func<ts_DataBuehnenJahrbuchDepartment, object>>("Name", data => data.Name),
                           Tuple.Create<string, Func<ts_DataBuehnenJahrbuchDepartment, object>>("Sort", data => data.Sort),

                           Tuple.Create<string, Func<ts_DataBuehnenJahrbuchDepartment, object>>("LastModifiedOn", data => data.LastModified.GetInvariantLongDate()),
                           Tuple.Create<string, Func<ts_DataBuehnenJahrbuchDepartment, object>>("LastModifiedBy", data => data.UserModified.GetUserName()),
                       };
        }
    }
}

/*
 * Supplies CsvDataBuilder with the columns for a department record: its id, name and sort value,
 * plus the modification date and user.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_5;

public class BuehnenJahrbuchDepartmentDataBuilder
    : CsvDataBuilder<ts_DataBuehnenJahrbuchDepartment>
{
    protected override Tuple<string, Func<ts_DataBuehnenJahrbuchDepartment, object>>[] InitializeFunctions()
    {
        // Name is returned exactly as stored, without the ConvertLineBreaks call the Branch and
        // activity builders apply, so a line break inside it is not altered by this code. Sort is
        // also passed as read. Only the two modification columns are formatted through
        // ExportHelper.
        return new Tuple<string, Func<ts_DataBuehnenJahrbuchDepartment, object>>[]
               {
                   Tuple.Create<string, Func<ts_DataBuehnenJahrbuchDepartment, object>>(
                       "DepartmentId",
                       data => data.DepartmentId
                   ),
                   Tuple.Create<string, Func<ts_DataBuehnenJahrbuchDepartment, object>>(
                       "Name",
                       data => data.Name
                   ),
                   Tuple.Create<string, Func<ts_DataBuehnenJahrbuchDepartment, object>>(
                       "Sort",
                       data => data.Sort
                   ),
                   Tuple.Create<string, Func<ts_DataBuehnenJahrbuchDepartment, object>>(
                       "LastModifiedOn",
                       data => ExportHelper.GetInvariantLongDate(
                           data.LastModified
                       )
                   ),
                   Tuple.Create<string, Func<ts_DataBuehnenJahrbuchDepartment, object>>(
                       "LastModifiedBy",
                       data => ExportHelper.GetUserName(data.UserModified)
                   )
               };
    }
}

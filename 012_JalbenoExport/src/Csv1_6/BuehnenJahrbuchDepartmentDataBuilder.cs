/*
 * Defines the CSV columns for BuehnenJahrbuch departments: id, name, sort value, and modification
 * date and user. Each is read from a ts_DataBuehnenJahrbuchDepartment record by a lambda handed to
 * the base builder.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_6;

public class BuehnenJahrbuchDepartmentDataBuilder : CsvDataBuilder<ts_DataBuehnenJahrbuchDepartment>
{
    protected override Tuple<string, Func<ts_DataBuehnenJahrbuchDepartment, object>>[] InitializeFunctions()
    {
        return new Tuple<string, Func<ts_DataBuehnenJahrbuchDepartment, object>>[]
        {
            Tuple.Create<string, Func<ts_DataBuehnenJahrbuchDepartment, object>>("DepartmentId", data => data.DepartmentId),
            Tuple.Create<string, Func<ts_DataBuehnenJahrbuchDepartment, object>>("Name", data => data.Name),
            Tuple.Create<string, Func<ts_DataBuehnenJahrbuchDepartment, object>>("Sort", data => data.Sort),
            Tuple.Create<string, Func<ts_DataBuehnenJahrbuchDepartment, object>>("LastModifiedOn", data => ExportHelper.GetInvariantLongDate(data.LastModified)),
            Tuple.Create<string, Func<ts_DataBuehnenJahrbuchDepartment, object>>("LastModifiedBy", data => ExportHelper.GetUserName(data.UserModified))
        };            
    }
}

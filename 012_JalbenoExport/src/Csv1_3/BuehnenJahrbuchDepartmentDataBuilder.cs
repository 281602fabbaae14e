/*
 * Defines the CSV columns for BuehnenJahrbuch department records: the DepartmentId key, Name,
 * Sort, and the shared last-modified date and user columns. Each column is read by a lambda when a
 * ts_DataBuehnenJahrbuchDepartment row is written.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_3;

public class BuehnenJahrbuchDepartmentDataBuilder : CsvDataBuilder<ts_DataBuehnenJahrbuchDepartment>
{
    protected override Tuple<string, Func<ts_DataBuehnenJahrbuchDepartment, object>>[] InitializeFunctions()
    {
        // Name is handed over as stored, without the ConvertLineBreaks step that other builders
        // apply to text. Sort is passed through as its raw value.
        return
        [
            Tuple.Create<string, Func<ts_DataBuehnenJahrbuchDepartment, object>>(
                "DepartmentId",
                data => data.DepartmentId),

            Tuple.Create<string, Func<ts_DataBuehnenJahrbuchDepartment, object>>(
                "Name",
                data => data.Name),

            Tuple.Create<string, Func<ts_DataBuehnenJahrbuchDepartment, object>>(
                "Sort",
                data => data.Sort),

            Tuple.Create<string, Func<ts_DataBuehnenJahrbuchDepartment, object>>(
                "LastModifiedOn",
                data => data.LastModified.GetInvariantLongDate()),

            Tuple.Create<string, Func<ts_DataBuehnenJahrbuchDepartment, object>>(
                "LastModifiedBy",
                data => data.UserModified.GetUserName())
        ];
    }
}

/*
 * Defines the CSV columns for BuehnenJahrbuch form records, each pairing a header with a lambda
 * over ts_DataBuehnenJahrbuchForm. A form row carries its own FormId plus a DepartmentId column
 * that has the same name as the key column of the department export.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_3;

public class BuehnenJahrbuchFormDataBuilder : CsvDataBuilder<ts_DataBuehnenJahrbuchForm>
{
    protected override Tuple<string, Func<ts_DataBuehnenJahrbuchForm, object>>[] InitializeFunctions()
    {
        // The Sort header is filled from OrderIndex, not from a Sort property. Name and
        // DisplayName are both exported as stored, without ConvertLineBreaks. Dates and users go
        // through the same GetInvariantLongDate and GetUserName helpers as in the other builders.
        return
        [
            Tuple.Create<string, Func<ts_DataBuehnenJahrbuchForm, object>>(
                "FormId",
                data => data.FormId),

            Tuple.Create<string, Func<ts_DataBuehnenJahrbuchForm, object>>(
                "DepartmentId",
                data => data.DepartmentId),

            Tuple.Create<string, Func<ts_DataBuehnenJahrbuchForm, object>>(
                "Name",
                data => data.Name),

            Tuple.Create<string, Func<ts_DataBuehnenJahrbuchForm, object>>(
                "Sort",
                data => data.OrderIndex),

            Tuple.Create<string, Func<ts_DataBuehnenJahrbuchForm, object>>(
                "DisplayName",
                data => data.DisplayName),

            Tuple.Create<string, Func<ts_DataBuehnenJahrbuchForm, object>>(
                "LastModifiedOn",
                data => data.LastModified.GetInvariantLongDate()),

            Tuple.Create<string, Func<ts_DataBuehnenJahrbuchForm, object>>(
                "LastModifiedBy",
                data => data.UserModified.GetUserName())
        ];
    }
}

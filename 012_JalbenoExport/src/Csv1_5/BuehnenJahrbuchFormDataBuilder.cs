/*
 * Defines the CSV columns for a form record. It carries a DepartmentId value, which is the same
 * header the department builder uses for its key column. The remaining columns are the form's own
 * id, name, sort value, display name and modification details.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_5;

public class BuehnenJahrbuchFormDataBuilder
    : CsvDataBuilder<ts_DataBuehnenJahrbuchForm>
{
    protected override Tuple<string, Func<ts_DataBuehnenJahrbuchForm, object>>[] InitializeFunctions()
    {
        // The Sort header is fed from OrderIndex, not from a property called Sort. Name and
        // DisplayName are both written raw, without ConvertLineBreaks. The last two columns follow
        // the same GetInvariantLongDate and GetUserName pattern as each of these builders.
        return new Tuple<string, Func<ts_DataBuehnenJahrbuchForm, object>>[]
               {
                   Tuple.Create<string, Func<ts_DataBuehnenJahrbuchForm, object>>(
                       "FormId",
                       data => data.FormId
                   ),
                   Tuple.Create<string, Func<ts_DataBuehnenJahrbuchForm, object>>(
                       "DepartmentId",
                       data => data.DepartmentId
                   ),
                   Tuple.Create<string, Func<ts_DataBuehnenJahrbuchForm, object>>(
                       "Name",
                       data => data.Name
                   ),
                   Tuple.Create<string, Func<ts_DataBuehnenJahrbuchForm, object>>(
                       "Sort",
                       data => data.OrderIndex
                   ),
                   Tuple.Create<string, Func<ts_DataBuehnenJahrbuchForm, object>>(
                       "DisplayName",
                       data => data.DisplayName
                   ),
                   Tuple.Create<string, Func<ts_DataBuehnenJahrbuchForm, object>>(
                       "LastModifiedOn",
                       data => ExportHelper.GetInvariantLongDate(
                           data.LastModified
                       )
                   ),
                   Tuple.Create<string, Func<ts_DataBuehnenJahrbuchForm, object>>(
                       "LastModifiedBy",
                       data => ExportHelper.GetUserName(data.UserModified)
                   )
               };
    }
}

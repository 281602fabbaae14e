/*
 * Defines the CSV columns for ts_DataBuehnenJahrbuchForm records. Each form row carries a
 * DepartmentId column, the same heading that BuehnenJahrbuchDepartmentDataBuilder uses for its ID,
 * followed by the name, sort value, display name and last-modified date and user.
 */
using System;

using Jalbeno.Export.Csv;
using Jalbeno.Core.Export;

using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.Export.Csv1_8
{
    public class BuehnenJahrbuchFormDataBuilder : CsvDataBuilder<ts_DataBuehnenJahrbuchForm>
    {
        protected override Tuple<string, Func<ts_DataBuehnenJahrbuchForm, object>>[] InitializeFunctions()
        {
            // The Sort column is filled from OrderIndex, not from a Sort property. Name and
            // DisplayName are separate columns, and both are exported without line-break
            // conversion.
            return new[]
                       {
                           Tuple.Create<string, Func<ts_DataBuehnenJahrbuchForm, object>>("FormId", data => data.FormId),
                           Tuple.Create<string, Func<ts_DataBuehnenJahrbuchForm, object>>("DepartmentId", data => data.DepartmentId),
                           Tuple.Create<string, Func<ts_DataBuehnenJahrbuchForm, object>>("Name", data => data.Name),
                           Tuple.Create<string, Func<ts_DataBuehnenJahrbuchForm, object>>("Sort", data => data.OrderIndex),
                           Tuple.Create<string, Func<ts_DataBuehnenJahrbuchForm, object>>("DisplayName", data => data.DisplayName),

                           Tuple.Create<string, Func<ts_DataBuehnenJahrbuchForm, object>>("LastModifiedOn", data => data.LastModified.GetInvariantLongDate()),
                           Tuple.Create<string, Func<ts_DataBuehnenJahrbuchForm, object>>("LastModifiedBy", data => data.UserModified.GetUserName()),
                       };
        }
    }
}

/*
 * Describes how a ts_DataRoleType record becomes CSV export values: its id, name, category id and
 * last-change data. Each value is paired with a name string and handed to the CsvDataBuilder base
 * through the InitializeFunctions override.
 */
namespace Jalbeno.Export.Csv1_7;

using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;
using System;

public class RoleCategoryDataBuilder : CsvDataBuilder<ts_DataRoleType>
{
    protected override Tuple<string, Func<ts_DataRoleType, object>>[] InitializeFunctions()
    {
        // The exported names differ from the properties they read: RoleTypeId is emitted as
        // "RoleCategoryId" and RoleTypeCategoryId as "TypeId". Only Name goes through
        // ConvertLineBreaks.
        return new Tuple<string, Func<ts_DataRoleType, object>>[]
        {
            new Tuple<string, Func<ts_DataRoleType, object>>(
                "RoleCategoryId",
                data => data.RoleTypeId),
            new Tuple<string, Func<ts_DataRoleType, object>>(
                "Name",
                data => ExportHelper.ConvertLineBreaks(data.Name)),
            new Tuple<string, Func<ts_DataRoleType, object>>(
                "TypeId",
                data => data.RoleTypeCategoryId),
            new Tuple<string, Func<ts_DataRoleType, object>>("LastModifiedOn", production => ExportHelper.GetInvariantLongDate(production.LastModified))
            ,
            new Tuple<string, Func<ts_DataRoleType, object>>("LastModifiedBy", production => ExportHelper.GetUserName(production.UserModified))
            ,
        };
    }
}

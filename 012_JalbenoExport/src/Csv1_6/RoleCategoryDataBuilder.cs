/*
 * Gives CsvDataBuilder five label and selector pairs for ts_DataRoleType records: an id, a name
 * with converted line breaks, a category id, and the last-change date and user.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_6;

public class RoleCategoryDataBuilder : CsvDataBuilder<ts_DataRoleType>
{
    protected override Tuple<string, Func<ts_DataRoleType, object>>[] InitializeFunctions()
    {
        // RoleCategoryId is read from RoleTypeId, the same property RoleDataBuilder writes under
        // RoleCategoryId, so rows from both builders share those values; TypeId comes from
        // RoleTypeCategoryId instead.
        return new Tuple<string, Func<ts_DataRoleType, object>>[5]
        {
            new Tuple<string, Func<ts_DataRoleType, object>>("RoleCategoryId", data => data.RoleTypeId),
            new Tuple<string, Func<ts_DataRoleType, object>>("Name", data => ExportHelper.ConvertLineBreaks(data.Name)),
            new Tuple<string, Func<ts_DataRoleType, object>>("TypeId", data => data.RoleTypeCategoryId),
            new Tuple<string, Func<ts_DataRoleType, object>>("LastModifiedOn", production => ExportHelper.GetInvariantLongDate(production.LastModified)),
            new Tuple<string, Func<ts_DataRoleType, object>>("LastModifiedBy", production => ExportHelper.GetUserName(production.UserModified))
        };
    }
}

/*
 * Defines the CSV columns for role categories from ts_DataRoleType records: the identifier, the
 * name with line breaks converted, the category's type id, and the modification date and user.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_8;

public class RoleCategoryDataBuilder : CsvDataBuilder<ts_DataRoleType>
{
    protected override Tuple<string, Func<ts_DataRoleType, object>>[] InitializeFunctions()
    {
        // RoleTypeCategoryId is written under the column name TypeId, so the header and the source
        // property differ.
        return new Tuple<string, Func<ts_DataRoleType, object>>[]
        {
            new("RoleCategoryId", data => data.RoleTypeId),
            new("Name", data => ExportHelper.ConvertLineBreaks(data.Name)),
            new("TypeId", data => data.RoleTypeCategoryId),
            new("LastModifiedOn", production => ExportHelper.GetInvariantLongDate(production.LastModified)),
            new("LastModifiedBy", production => ExportHelper.GetUserName(production.UserModified)),
        };
    }
}

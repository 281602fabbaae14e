/*
 * Maps ts_DataRole records to CSV columns: the role's ids, its export name with line breaks
 * converted, three sort keys, two flags turned into strings by ConvertBoolToString, and the
 * modification date and user.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_8;

public class RoleDataBuilder : CsvDataBuilder<ts_DataRole>
{
    protected override Tuple<string, Func<ts_DataRole, object>>[] InitializeFunctions()
    {
        // Column names do not follow the property names here. RoleTypeId becomes RoleCategoryId,
        // RoleExport becomes Name, and Pos, Leporello and Plakat become Sort0 to Sort2.
        // IsProductionteam is listed last, after the modification columns.
        return new Tuple<string, Func<ts_DataRole, object>>[]
        {
            new("RoleId", data => data.RoleId),
            new("RoleCategoryId", data => data.RoleTypeId),
            new("ProductionId", data => data.ProductionId),
            new("Name", data => ExportHelper.ConvertLineBreaks(data.RoleExport)),
            new("Sort0", data => data.Pos),
            new("Sort1", data => data.Leporello),
            new("Sort2", data => data.Plakat),
            new("IsStarRole", data => ExportHelper.ConvertBoolToString(data.IsStarRole)),
            new("LastModifiedOn", production => ExportHelper.GetInvariantLongDate(production.LastModified)),
            new("LastModifiedBy", production => ExportHelper.GetUserName(production.UserModified)),
            new("IsProductionteam", production => ExportHelper.ConvertBoolToString(production.IsProductionTeam)),
        };
    }
}

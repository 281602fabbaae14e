/*
 * Builds the eleven label and selector pairs that CsvDataBuilder uses for ts_DataRole records,
 * covering ids, the exported role text, three sort values, two flags and the last-change details.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_6;

public class RoleDataBuilder : CsvDataBuilder<ts_DataRole>
{
    protected override Tuple<string, Func<ts_DataRole, object>>[] InitializeFunctions()
    {
        // Size 11 must stay equal to the initializer count. Name reads RoleExport rather than a
        // Name property, and both flags go through ConvertBoolToString, so they are written as
        // strings instead of raw bool values. The IsProductionteam label is emitted exactly as
        // spelled here, independent of the IsProductionTeam property name, and it comes after the
        // last-change pair.
        return new Tuple<string, Func<ts_DataRole, object>>[11]
        {
            new Tuple<string, Func<ts_DataRole, object>>("RoleId", data => data.RoleId),
            new Tuple<string, Func<ts_DataRole, object>>("RoleCategoryId",
                data => data.RoleTypeId),
            new Tuple<string, Func<ts_DataRole, object>>("ProductionId",
                data => data.ProductionId),
            new Tuple<string, Func<ts_DataRole, object>>("Name", data => ExportHelper.ConvertLineBreaks(data.RoleExport)),
            new Tuple<string, Func<ts_DataRole, object>>("Sort0", data => data.Pos),
            new Tuple<string, Func<ts_DataRole, object>>("Sort1", data => data.Leporello),
            new Tuple<string, Func<ts_DataRole, object>>("Sort2", data => data.Plakat),
            new Tuple<string, Func<ts_DataRole, object>>("IsStarRole", data => ExportHelper.ConvertBoolToString(data.IsStarRole)),
            new Tuple<string, Func<ts_DataRole, object>>("LastModifiedOn", production => ExportHelper.GetInvariantLongDate(production.LastModified)),
            new Tuple<string, Func<ts_DataRole, object>>("LastModifiedBy", production => ExportHelper.GetUserName(production.UserModified))
            ,
            new Tuple<string, Func<ts_DataRole, object>>("IsProductionteam", production => ExportHelper.ConvertBoolToString(production.IsProductionTeam))
        };
    }
}

/*
 * Supplies the CsvDataBuilder base with eleven name-and-extractor pairs for ts_DataRole records.
 * They cover the role id, its role category and production ids, its display name, three sort
 * values, two flags, and the last-change date and user. Strings go through
 * ExportHelper.ConvertLineBreaks, booleans through ConvertBoolToString and dates through
 * GetInvariantLongDate.
 */
namespace Jalbeno.Export.Csv1_7;

using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;
using System;

public class RoleDataBuilder : CsvDataBuilder<ts_DataRole>
{
    protected override Tuple<string, Func<ts_DataRole, object>>[] InitializeFunctions()
    {
        // "Name" is read from RoleExport, and Sort0, Sort1 and Sort2 take Pos, Leporello and
        // Plakat as they stand. The "IsProductionteam" name string is spelled with a lowercase t,
        // unlike the IsProductionTeam property, and it comes after the two last-change pairs
        // rather than beside IsStarRole.
        return new Tuple<string, Func<ts_DataRole, object>>[]
        {
            new Tuple<string, Func<ts_DataRole, object>>(
                "RoleId",
                data => data.RoleId),
            new Tuple<string, Func<ts_DataRole, object>>(
                "RoleCategoryId",
                data => data.RoleTypeId),
            new Tuple<string, Func<ts_DataRole, object>>(
                "ProductionId",
                data => data.ProductionId),
            new Tuple<string, Func<ts_DataRole, object>>(
                "Name",
                data => ExportHelper.ConvertLineBreaks(data.RoleExport)),
            new Tuple<string, Func<ts_DataRole, object>>(
                "Sort0",
                data => data.Pos),
            new Tuple<string, Func<ts_DataRole, object>>(
                "Sort1",
                data => data.Leporello),
            new Tuple<string, Func<ts_DataRole, object>>(
                "Sort2",
                data => data.Plakat),
            new Tuple<string, Func<ts_DataRole, object>>("IsStarRole", data => ExportHelper.ConvertBoolToString(data.IsStarRole))
            ,
            new Tuple<string, Func<ts_DataRole, object>>("LastModifiedOn", production => ExportHelper.GetInvariantLongDate(production.LastModified))
            ,
            new Tuple<string, Func<ts_DataRole, object>>("LastModifiedBy", production => ExportHelper.GetUserName(production.UserModified))
            ,
            new Tuple<string, Func<ts_DataRole, object>>("IsProductionteam", production => ExportHelper.ConvertBoolToString(production.IsProductionTeam))
            ,
        };
    }
}

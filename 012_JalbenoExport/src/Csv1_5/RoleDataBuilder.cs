/*
 * Defines the CSV 1.5 columns for ts_DataRole records, tying each role to its category and
 * production. The class returns header and extractor pairs that the inherited CsvDataBuilder
 * consumes.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_5
{
    public class RoleDataBuilder : CsvDataBuilder<ts_DataRole>
    {
        protected override Tuple<string, Func<ts_DataRole, object>>[] InitializeFunctions()
        {
            // The size 8 + 3 must match the eleven initializers. Name reads RoleExport, not a Name
            // property. Sort0, Sort1 and Sort2 read Pos, Leporello and Plakat in that order. Both
            // boolean columns go through ConvertBoolToString instead of returning the bool
            // directly. IsProductionteam is listed after the audit pair, unlike the other builders
            // where the audit pair comes last, so a column inserted before it shifts its index.
            return new Tuple<string, Func<ts_DataRole, object>>[8 + 3]
            {
                Tuple.Create<string, Func<ts_DataRole, object>>("RoleId", (ts_DataRole data) => data.RoleId),
                Tuple.Create<string, Func<ts_DataRole, object>>("RoleCategoryId", (ts_DataRole data) => data.RoleTypeId),
                Tuple.Create<string, Func<ts_DataRole, object>>("ProductionId", (ts_DataRole data) => data.ProductionId),
                Tuple.Create<string, Func<ts_DataRole, object>>("Name", (ts_DataRole data) => ExportHelper.ConvertLineBreaks(data.RoleExport)),
                Tuple.Create<string, Func<ts_DataRole, object>>("Sort0", (ts_DataRole data) => data.Pos),
                Tuple.Create<string, Func<ts_DataRole, object>>("Sort1", (ts_DataRole data) => data.Leporello),
                Tuple.Create<string, Func<ts_DataRole, object>>("Sort2", (ts_DataRole data) => data.Plakat),
                Tuple.Create<string, Func<ts_DataRole, object>>("IsStarRole", (ts_DataRole data) => ExportHelper.ConvertBoolToString(data.IsStarRole)),
                Tuple.Create<string, Func<ts_DataRole, object>>("LastModifiedOn", (ts_DataRole production) => ExportHelper.GetInvariantLongDate(production.LastModified)),
                Tuple.Create<string, Func<ts_DataRole, object>>("LastModifiedBy", (ts_DataRole production) => ExportHelper.GetUserName(production.UserModified)),
                Tuple.Create<string, Func<ts_DataRole, object>>("IsProductionteam", (ts_DataRole production) => ExportHelper.ConvertBoolToString(production.IsProductionTeam))
            };
        }
    }
}

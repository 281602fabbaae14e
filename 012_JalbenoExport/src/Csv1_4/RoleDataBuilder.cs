/*
 * Defines eleven CSV columns for ts_DataRole records, each entry pairing a header with a selector
 * that reads one value from a role. Ids and sort values pass through unchanged and the name goes
 * through ConvertLineBreaks. Both flags go through ConvertBoolToString, and the modification
 * columns use the shared date and user helpers.
 */
using System;

using Jalbeno.Core.Export;
using Jalbeno.Export.Csv;
using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.Export.Csv1_4
{
    public class RoleDataBuilder : CsvDataBuilder<ts_DataRole>
    {
        override protected Tuple<String, Func<ts_DataRole, Object>>[] InitializeFunctions()
        {
            // The three sort columns have generic names but come from different properties: Sort0
            // from Pos, Sort1 from Leporello and Sort2 from Plakat, so renaming a header must keep
            // its source. RoleCategoryId reads RoleTypeId, the same property that
            // RoleCategoryDataBuilder writes as its own RoleCategoryId.
            return new[]
            {
                // R1
                new Tuple<String, Func<ts_DataRole, object>>("RoleId",
                    data => data.RoleId),
           
                // R2
                new Tuple<String, Func<ts_DataRole, object>>("RoleCategoryId",
                    data => data.RoleTypeId),

                // R3
                new Tuple<String, Func<ts_DataRole, object>>("ProductionId",
                    data => data.ProductionId),
     
                // R4
                new Tuple<String, Func<ts_DataRole, object>>("Name",
                    data => ExportHelper.ConvertLineBreaks(data.Name)),
                
                // R5
                new Tuple<String, Func<ts_DataRole, object>>("Sort0",
                    data => data.Pos),

                // R6
                new Tuple<String, Func<ts_DataRole, object>>("Sort1",
                    data => data.Leporello),

                // R7
                new Tuple<String, Func<ts_DataRole, object>>("Sort2",
                    data => data.Plakat),

                // R8
                new Tuple<String, Func<ts_DataRole, object>>("IsStarRole",
                    data => ExportHelper.ConvertBoolToString(data.IsStarRole)),

                // R9
                new Tuple<String, Func<ts_DataRole, object>>("LastModifiedOn",
                    production => ExportHelper.GetInvariantLongDate(production.LastModified)),
                
                // R10
                new Tuple<String, Func<ts_DataRole, object>>("LastModifiedBy",
                    production => ExportHelper.GetUserName(production.UserModified)),

                // R11
                new Tuple<String, Func<ts_DataRole, object>>("IsProductionteam",
                    production => ExportHelper.ConvertBoolToString(production.IsProductionTeam)),
            };
        }
    }

}

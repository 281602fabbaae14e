/*
 * Turns each BasicCastsByRoleGroupPosition into one CSV row by returning column name and
 * value-function pairs to the base CsvDataBuilder through the InitializeFunctions override. Most
 * values come from the item's Role. The four person columns read fixed slots 0 to 3 of
 * CastByPosition, and SeasonId reads Season. Names are passed through ConvertLineBreaks, and dates
 * and users through the shared export helpers.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_0
{
    /// <summary>
    /// DataBuilder für die Rollenbesetzungen
    /// </summary>
    public class BasicCastSoloistsDataBuilder : CsvDataBuilder<BasicCastsByRoleGroupPosition>
    {
        /// <summary>
        /// Die Funktionen zur Generiung der zu exportierenden Daten
        /// </summary>
        protected override Tuple<string, Func<BasicCastsByRoleGroupPosition, object>>[] InitializeFunctions()
        {
            // The array order is the column order. CastByPosition must have at least four slots.
            // An empty slot or a missing season is written as 0. For example, if only slots 0 and
            // 1 hold persons 12 and 7, PersonId1 to PersonId4 are 12, 7, 0, 0. LeadingTeamId takes
            // Role.RoleTypeId. Both last-modified columns come from the role, not from the cast
            // entries.
            return new[]
                   {
                       new Tuple<String, Func<BasicCastsByRoleGroupPosition, object>>("RoleId", data => data.Role.RoleId),
                       new Tuple<String, Func<BasicCastsByRoleGroupPosition, object>>("PersonId1", data => data.CastByPosition[0] == null ? 0 : data.CastByPosition[0].PersonId),
                       new Tuple<String, Func<BasicCastsByRoleGroupPosition, object>>("PersonId2", data => data.CastByPosition[1] == null ? 0 : data.CastByPosition[1].PersonId),
                       new Tuple<String, Func<BasicCastsByRoleGroupPosition, object>>("PersonId3", data => data.CastByPosition[2] == null ? 0 : data.CastByPosition[2].PersonId),
                       new Tuple<String, Func<BasicCastsByRoleGroupPosition, object>>("PersonId4", data => data.CastByPosition[3] == null ? 0 : data.CastByPosition[3].PersonId),
                       new Tuple<String, Func<BasicCastsByRoleGroupPosition, object>>("SeasonId", data => data.Season == null ? 0 : data.Season.SeasonId),
                       new Tuple<String, Func<BasicCastsByRoleGroupPosition, object>>("ProductionId", data => data.Role.ProductionId),
                       new Tuple<String, Func<BasicCastsByRoleGroupPosition, object>>("RoleName", data => data.Role.Name.ConvertLineBreaks()),
                       new Tuple<String, Func<BasicCastsByRoleGroupPosition, object>>("Sort0", data => data.GroupPosition),
                       new Tuple<String, Func<BasicCastsByRoleGroupPosition, object>>("Sort1", data => data.Role.Plakat),
                       new Tuple<String, Func<BasicCastsByRoleGroupPosition, object>>("Sort2", data => data.Role.Leporello),
                       new Tuple<String, Func<BasicCastsByRoleGroupPosition, object>>("LeadingTeamId", data => data.Role.RoleTypeId),
                       new Tuple<String, Func<BasicCastsByRoleGroupPosition, object>>("LastModifiedOn", data => data.Role.LastModified.GetInvariantLongDate()),
                       new Tuple<String, Func<BasicCastsByRoleGroupPosition, object>>("LastModifiedBy", data => data.Role.UserModified.GetUserName()),
                   };
        }
    }
}

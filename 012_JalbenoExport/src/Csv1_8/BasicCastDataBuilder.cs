/*
 * Exports basic casting per role group position as CSV columns: the role, up to four person IDs,
 * the season, the sort position and the last-modified date and user. The person slots and the
 * modification data come from methods on BasicCastsByRoleGroupPosition rather than from plain
 * properties.
 */
using System;

using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_8
{
    public class BasicCastDataBuilder : CsvDataBuilder<BasicCastsByRoleGroupPosition>
    {
        protected override Tuple<string, Func<BasicCastsByRoleGroupPosition, object>>[] InitializeFunctions()
        {
            // PersonId1 to PersonId4 ask GetPersonIdOrDefault for indexes 0 to 3, so only four
            // people per role are exported. SeasonId falls back to 0 when Season is null, and Sort
            // is filled from GroupPosition.
            return new[]
                       {
                           new Tuple<string, Func<BasicCastsByRoleGroupPosition, object>>("RoleId", data => data.Role.RoleId),
                           new Tuple<string, Func<BasicCastsByRoleGroupPosition, object>>("PersonId1", data => data.GetPersonIdOrDefault(0)),
                           new Tuple<string, Func<BasicCastsByRoleGroupPosition, object>>("PersonId2", data => data.GetPersonIdOrDefault(1)),
                           new Tuple<string, Func<BasicCastsByRoleGroupPosition, object>>("PersonId3", data => data.GetPersonIdOrDefault(2)),
                           new Tuple<string, Func<BasicCastsByRoleGroupPosition, object>>("PersonId4", data => data.GetPersonIdOrDefault(3)),

                           new Tuple<string, Func<BasicCastsByRoleGroupPosition, object>>(
                               "SeasonId", data => (data.Season == null ? 0 : data.Season.SeasonId)),

                           new Tuple<string, Func<BasicCastsByRoleGroupPosition, object>>("Sort", data => data.GroupPosition),

                           new Tuple<string, Func<BasicCastsByRoleGroupPosition, object>>(
                               "LastModifiedOn", data => data.GetLastModified().GetInvariantLongDate()),
                           new Tuple<string, Func<BasicCastsByRoleGroupPosition, object>>("LastModifiedBy", data => data.GetLastUserModified().GetUserName()),
                       };
        }
    }
}

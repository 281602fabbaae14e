/*
 * Flattens one role's basic cast into a CSV row for CsvDataBuilder. At most four people are
 * written per row, through GetPersonIdOrDefault with indexes 0 to 3. The modification columns come
 * from the record's GetLastModified and GetLastUserModified methods instead of stored properties.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_5;

public class BasicCastDataBuilder : CsvDataBuilder<BasicCastsByRoleGroupPosition>
{
    protected override Tuple<string, Func<BasicCastsByRoleGroupPosition, object>>[] InitializeFunctions()
    {
        // The PersonId columns are fixed at four, so any person beyond index 3 has no column. What
        // an unfilled slot yields is decided by GetPersonIdOrDefault. A null Season writes 0 for
        // SeasonId instead of failing, while Role is dereferenced without a check. Sort carries
        // GroupPosition. These pairs are built with new Tuple rather than Tuple.Create, which
        // yields the same tuple type.
        return new Tuple<string, Func<BasicCastsByRoleGroupPosition, object>>[]
               {
                   new Tuple<string, Func<BasicCastsByRoleGroupPosition, object>>(
                       "RoleId",
                       data => data.Role.RoleId
                   ),
                   new Tuple<string, Func<BasicCastsByRoleGroupPosition, object>>(
                       "PersonId1",
                       data => data.GetPersonIdOrDefault(0)
                   ),
                   new Tuple<string, Func<BasicCastsByRoleGroupPosition, object>>(
                       "PersonId2",
                       data => data.GetPersonIdOrDefault(1)
                   ),
                   new Tuple<string, Func<BasicCastsByRoleGroupPosition, object>>(
                       "PersonId3",
                       data => data.GetPersonIdOrDefault(2)
                   ),
                   new Tuple<string, Func<BasicCastsByRoleGroupPosition, object>>(
                       "PersonId4",
                       data => data.GetPersonIdOrDefault(3)
                   ),
                   new Tuple<string, Func<BasicCastsByRoleGroupPosition, object>>(
                       "SeasonId",
                       data => data.Season == null
                           ? 0
                           : data.Season
                                 .SeasonId
                   ),
                   new Tuple<string, Func<BasicCastsByRoleGroupPosition, object>>(
                       "Sort",
                       data => data.GroupPosition
                   ),
                   new Tuple<string, Func<BasicCastsByRoleGroupPosition, object>>(
                       "LastModifiedOn",
                       data => ExportHelper.GetInvariantLongDate(
                           data.GetLastModified()
                       )
                   ),
                   new Tuple<string, Func<BasicCastsByRoleGroupPosition, object>>(
                       "LastModifiedBy",
                       data => ExportHelper.GetUserName(
                           data.GetLastUserModified()
                       )
                   )
               };
    }
}

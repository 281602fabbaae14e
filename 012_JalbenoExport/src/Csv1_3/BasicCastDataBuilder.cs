/*
 * Exports basic cast assignments grouped by role and group position. The person ids of one
 * BasicCastsByRoleGroupPosition are spread over the four columns PersonId1 to PersonId4.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_3;
public class BasicCastDataBuilder : CsvDataBuilder<BasicCastsByRoleGroupPosition>
{
    protected override Tuple<string, Func<BasicCastsByRoleGroupPosition, object>>[] InitializeFunctions()
    {
        // PersonId1 uses the default argument of GetPersonIdOrDefault, while the other three
        // columns pass 1 to 3. A missing Season is written as 0 instead of being dereferenced.
        return
        [
            new ("RoleId", data => data.Role.RoleId),
            new ("PersonId1", data => data.GetPersonIdOrDefault()),
            new ("PersonId2", data => data.GetPersonIdOrDefault(1)),
            new ("PersonId3", data => data.GetPersonIdOrDefault(2)),
            new ("PersonId4", data => data.GetPersonIdOrDefault(3)),
            new ("SeasonId", data => data.Season == null ? 0 : data.Season.SeasonId),
            new ("Sort", data => data.GroupPosition),
            new ("LastModifiedOn", data => data.GetLastModified().GetInvariantLongDate()),
            new ("LastModifiedBy", data =>data.GetLastUserModified().GetUserName()),
                     
        ];
    }
}

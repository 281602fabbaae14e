/*
 * Flattens a role's basic cast into one CSV row: up to four person ids are spread over fixed
 * columns, followed by season, sort position and modification info.
 */
using System;
using Jalbeno.Export.Csv;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.Export.Csv1_2;

public class BasicCastDataBuilder : CsvDataBuilder<BasicCastsByRoleGroupPosition>
{
    protected override Tuple<string, Func<BasicCastsByRoleGroupPosition, object>>[] InitializeFunctions() =>
    [
        new("RoleId", data => data.Role.RoleId),
        new("PersonId1", data => data.GetPersonIdOrDefault(0)),
        new("PersonId2", data => data.GetPersonIdOrDefault(1)),
        new("PersonId3", data => data.GetPersonIdOrDefault(2)),
        new("PersonId4", data => data.GetPersonIdOrDefault(3)),
        new("SeasonId", data => data.Season == null ? 0 : data.Season.SeasonId),
        new("Sort", data => data.GroupPosition),
        new("LastModifiedOn", data => ExportHelper.GetInvariantLongDate(data.GetLastModified())),
        new("LastModifiedBy", data => ExportHelper.GetUserName(data.GetLastUserModified()))
    ];
}

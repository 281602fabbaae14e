/*
 * Builds one CSV row per BasicCastsByRoleGroupPosition record. A row holds a role, up to four
 * person ids taken by position, the season, and the group position as sort key. Its modification
 * data is computed by the record's own methods.
 */
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_6;

public class BasicCastDataBuilder : CsvDataBuilder<BasicCastsByRoleGroupPosition>
{
    protected override System.Tuple<string, System.Func<BasicCastsByRoleGroupPosition, object>>[] InitializeFunctions()
    {
        return new System.Tuple<string, System.Func<BasicCastsByRoleGroupPosition, object>>[]{
            new System.Tuple<string, System.Func<BasicCastsByRoleGroupPosition, object>>("RoleId", data => data.Role.RoleId),
            new System.Tuple<string, System.Func<BasicCastsByRoleGroupPosition, object>>("PersonId1", data => data.GetPersonIdOrDefault(0)),
            new System.Tuple<string, System.Func<BasicCastsByRoleGroupPosition, object>>("PersonId2", data => data.GetPersonIdOrDefault(1)),
            new System.Tuple<string, System.Func<BasicCastsByRoleGroupPosition, object>>("PersonId3", data => data.GetPersonIdOrDefault(2)),
            new System.Tuple<string, System.Func<BasicCastsByRoleGroupPosition, object>>("PersonId4", data => data.GetPersonIdOrDefault(3)),
            new System.Tuple<string, System.Func<BasicCastsByRoleGroupPosition, object>>("SeasonId", data => data.Season == null ? 0 :data.Season.SeasonId),
            new System.Tuple<string, System.Func<BasicCastsByRoleGroupPosition, object>>("Sort", data => data.GroupPosition),
            new System.Tuple<string, System.Func<BasicCastsByRoleGroupPosition, object>>("LastModifiedOn", data => ExportHelper.GetInvariantLongDate(data.GetLastModified())),
            new System.Tuple<string, System.Func<BasicCastsByRoleGroupPosition, object>>("LastModifiedBy", data => ExportHelper.GetUserName(data.GetLastUserModified())),
        };
    }
}

/*
 * Exports basic casting as CSV rows in the 1.7 layout, one row per BasicCastsByRoleGroupPosition
 * record, with a fixed set of four person columns for each role.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_7;

public class BasicCastDataBuilder : CsvDataBuilder<BasicCastsByRoleGroupPosition>
{
  /// <summary>
  /// PersonId1 to PersonId4 are one-based while GetPersonIdOrDefault takes a zero-based index, so
  /// PersonId1 reads slot 0 and PersonId4 reads slot 3; any fifth person has no column. SeasonId
  /// falls back to 0 when Season is null, and Sort comes from GroupPosition. The modification
  /// columns call GetLastModified and GetLastUserModified on the record instead of reading
  /// properties.
  /// </summary>
  protected override Tuple<string, Func<BasicCastsByRoleGroupPosition, object>>[] InitializeFunctions()
  {
    return
    [
      new Tuple<string, Func<BasicCastsByRoleGroupPosition, object>>(
        "RoleId",
        data => data.Role.RoleId),
      new Tuple<string, Func<BasicCastsByRoleGroupPosition, object>>(
        "PersonId1",
        data => data.GetPersonIdOrDefault(0)),
      new Tuple<string, Func<BasicCastsByRoleGroupPosition, object>>(
        "PersonId2",
        data => data.GetPersonIdOrDefault(1)),
      new Tuple<string, Func<BasicCastsByRoleGroupPosition, object>>(
        "PersonId3",
        data => data.GetPersonIdOrDefault(2)),
      new Tuple<string, Func<BasicCastsByRoleGroupPosition, object>>(
        "PersonId4",
        data => data.GetPersonIdOrDefault(3)),
      new Tuple<string, Func<BasicCastsByRoleGroupPosition, object>>(
        "SeasonId",
        data => data.Season == null ? 0 : data.Season.SeasonId),
      new Tuple<string, Func<BasicCastsByRoleGroupPosition, object>>(
        "Sort",
        data => data.GroupPosition),
      new Tuple<string, Func<BasicCastsByRoleGroupPosition, object>>(
        "LastModifiedOn",
        data => ExportHelper.GetInvariantLongDate(data.GetLastModified())),
      new Tuple<string, Func<BasicCastsByRoleGroupPosition, object>>(
        "LastModifiedBy",
        data => ExportHelper.GetUserName(data.GetLastUserModified()))
    ];
  }
}

/*
 * Maps CastOrProductionTeamExportModel records to CSV columns. It takes the ids from the nested
 * Activity, Role and Person objects and fills a Sort column from CastOrderIndex.
 */
using System;

using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_6
{
    public class CastDataBuilder : CsvDataBuilder<CastOrProductionTeamExportModel>
    {
        protected override Tuple<string, Func<CastOrProductionTeamExportModel, Object>>[] InitializeFunctions()
        {
            // Each id accessor dereferences a nested object, so a record whose Activity, Role or
            // Person is null throws NullReferenceException when that column is read.
            return new Tuple<string, Func<CastOrProductionTeamExportModel, Object>>[] {
                new Tuple<string, Func<CastOrProductionTeamExportModel, Object>>("ActivityId", (data) => data.Activity.ActivityId),
                new Tuple<string, Func<CastOrProductionTeamExportModel, Object>>("RoleId", (data) => data.Role.RoleId),
                new Tuple<string, Func<CastOrProductionTeamExportModel, Object>>("PersId", (data) => data.Person.PersonId),
                new Tuple<string, Func<CastOrProductionTeamExportModel, Object>>("LastModifiedOn", (data) => ExportHelper.GetInvariantLongDate(data.LastModified)),
                new Tuple<string, Func<CastOrProductionTeamExportModel, Object>>("LastModifiedBy", (data) => ExportHelper.GetUserName(data.UserModified)),
                new Tuple<string, Func<CastOrProductionTeamExportModel, Object>>("Sort", (data) => data.CastOrderIndex)
            };
        }
    }
}

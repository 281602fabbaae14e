/*
 * Maps cast entries, modelled as CastOrProductionTeamExportModel, to CSV columns. Each column name
 * is paired with a lambda that reads a value from one entry, and the pairs reach the
 * CsvDataBuilder base through InitializeFunctions. Unlike the flat records in the sibling
 * builders, the ids here come from the nested Activity, Role and Person objects.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_8
{
    public class CastDataBuilder : CsvDataBuilder<CastOrProductionTeamExportModel>
    {
        protected override Tuple<string, Func<CastOrProductionTeamExportModel, object>>[] InitializeFunctions()
        {
            return new[]
            {
                // don't change these function because they were defined this way in the CRM export.
                new Tuple<string, Func<CastOrProductionTeamExportModel, object>>("ActivityId", data => data.Activity.ActivityId),
                new Tuple<string, Func<CastOrProductionTeamExportModel, object>>("RoleId", data => data.Role.RoleId),
                new Tuple<string, Func<CastOrProductionTeamExportModel, object>>("PersId", data => data.Person.PersonId),
                new Tuple<string, Func<CastOrProductionTeamExportModel, object>>("LastModifiedOn", data => ExportHelper.GetInvariantLongDate(data.LastModified)),
                new Tuple<string, Func<CastOrProductionTeamExportModel, object>>("LastModifiedBy", data => ExportHelper.GetUserName(data.UserModified)),
                new Tuple<string, Func<CastOrProductionTeamExportModel, object>>("Sort", data => data.CastOrderIndex),
            };
        }
    }
}

/*
 * Maps each CastOrProductionTeamExportModel to CSV columns through the column-name and selector
 * pairs that InitializeFunctions gives the CsvDataBuilder base. The identifier columns reach into
 * the nested Activity, Role and Person objects. The audit columns format LastModified and
 * UserModified through ExportHelper.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_4
{
    /// <summary>
    /// The ActivityId, RoleId and PersId selectors dereference Activity, Role and Person without
    /// null checks. A model with any of these null throws a NullReferenceException when that
    /// selector is invoked.
    /// </summary>
    public class CastDataBuilder : CsvDataBuilder<CastOrProductionTeamExportModel>
    {
        #region Overrides of CsvDataBuilder<CastOrProductionTeamExportModel>

        /// <inheritdoc />
        protected override Tuple<string, Func<CastOrProductionTeamExportModel, object>>[] InitializeFunctions()
            => new[]
            {
                new Tuple<string, Func<CastOrProductionTeamExportModel, object>>(
                    "ActivityId", data => data.Activity.ActivityId),
                new Tuple<string, Func<CastOrProductionTeamExportModel, object>>(
                    "RoleId", data => data.Role.RoleId),
                new Tuple<string, Func<CastOrProductionTeamExportModel, object>>(
                    "PersId", data => data.Person.PersonId),
                new Tuple<string, Func<CastOrProductionTeamExportModel, object>>(
                    "LastModifiedOn", data => ExportHelper.GetInvariantLongDate(data.LastModified)),
                new Tuple<string, Func<CastOrProductionTeamExportModel, object>>(
                    "LastModifiedBy", data => ExportHelper.GetUserName(data.UserModified))
            };

        #endregion
    }
}

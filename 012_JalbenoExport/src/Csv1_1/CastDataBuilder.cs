/*
 * Exports each cast or production team assignment as a CSV row that links an activity, a role and
 * a person, plus the last change date and user. The columns are defined by the table given to
 * CsvDataBuilder.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_1
{
    /// <summary>
    /// Supplies only the column table for CastOrProductionTeamExportModel rows; the base class does
    /// the writing.
    /// </summary>
    public class CastDataBuilder : CsvDataBuilder<CastOrProductionTeamExportModel>
    {
        /// <summary>
        /// Initializes all columns that will processed for each <see cref="CastOrProductionTeamExportModel"/> to create
        /// the CSV file after the call of <see cref="CsvDataBuilder{T}.BuildCsvStream(System.Collections.Generic.List{T})"/>
        /// </summary>
        /// <returns></returns>
        protected override Tuple<string, Func<CastOrProductionTeamExportModel, object>>[] InitializeFunctions()
        {
            // The three ids are read from the nested Activity, Role and Person objects rather than
            // flat fields. The person column is headed PersId, not PersonId, so anything reading
            // the file must match that exact header.
            return new Tuple<string, Func<CastOrProductionTeamExportModel, object>>[] {
                new Tuple<string, Func<CastOrProductionTeamExportModel, object>>("ActivityId",(data) => data.Activity.ActivityId),
                new Tuple<string, Func<CastOrProductionTeamExportModel, object>>("RoleId",(data) => data.Role.RoleId),
                new Tuple<string, Func<CastOrProductionTeamExportModel, object>>("PersId",(data) => data.Person.PersonId),                
                new Tuple<string, Func<CastOrProductionTeamExportModel, object>>("LastModifiedOn",(data) => ExportHelper.GetInvariantLongDate(data.LastModified)),
                new Tuple<string, Func<CastOrProductionTeamExportModel, object>>("LastModifiedBy",(data) => ExportHelper.GetUserName(data.UserModified))
            };
        }
    }
}

/*
 * Defines the CSV columns for exporting cast or production team assignments. Each entry pairs a
 * column header with a function that reads that value from one CastOrProductionTeamExportModel.
 * The values are the linked activity, role and person IDs, plus when and by whom the entry was
 * last modified.
 */
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using System;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_0
{
    public class CastDataBuilder : CsvDataBuilder<CastOrProductionTeamExportModel>
    {
        public CastDataBuilder()
        {
        }

        /// <summary>
        /// Returns five header/function pairs, and the person ID is written under the header
        /// PersId.
        /// </summary>
        protected override Tuple<string, Func<CastOrProductionTeamExportModel, object>>[] InitializeFunctions()
        {
            return new []{
                new Tuple<string, Func<CastOrProductionTeamExportModel, object>>("ActivityId", data => data.Activity.ActivityId),
                new Tuple<string, Func<CastOrProductionTeamExportModel, object>>("RoleId", data => data.Role.RoleId),
                new Tuple<string, Func<CastOrProductionTeamExportModel, object>>("PersId", data => data.Person.PersonId),
                new Tuple<string, Func<CastOrProductionTeamExportModel, object>>("LastModifiedOn", data => data.LastModified.GetInvariantLongDate()),
                new Tuple<string, Func<CastOrProductionTeamExportModel, object>>("LastModifiedBy", data => data.UserModified.GetUserName()),
            };

        }
    }
}

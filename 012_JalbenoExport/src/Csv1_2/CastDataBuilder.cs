/*
 * Maps one cast or production-team assignment to a CSV row of activity, role and person ids plus
 * modification info, by overriding InitializeFunctions of CsvDataBuilder.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_2
{
    /// <summary>
    /// Rows come from CastOrProductionTeamExportModel, which holds activity, role and person
    /// objects, and the ids are read through those objects.
    /// </summary>
    public class CastDataBuilder : CsvDataBuilder<CastOrProductionTeamExportModel>
    {
        /// <summary>
        /// Uses new Tuple&lt;...&gt; where other builders use Tuple.Create; both forms yield the
        /// same pairs. The lowercase object in one entry is the same type as Object.
        /// </summary>
        protected override Tuple<string, Func<CastOrProductionTeamExportModel, Object>>[] InitializeFunctions()
        {
            // Each id lambda reads through a nested object, so if Activity, Role or Person is
            // null, that lambda throws NullReferenceException when invoked. The person column is
            // headed PersId, not PersonId.
            return new Tuple<string, Func<CastOrProductionTeamExportModel, Object>>[]
                       {
                           new Tuple<string, Func<CastOrProductionTeamExportModel, Object>>(
                                                  "ActivityId",
                                                  (data) => data.Activity.ActivityId),
                           new Tuple<string, Func<CastOrProductionTeamExportModel, Object>>(
                                                  "RoleId",
                                                  (data) => data.Role.RoleId),
                           new Tuple<string, Func<CastOrProductionTeamExportModel, object>>(
                                                  "PersId",
                                                  (data) => data.Person.PersonId),
                           new Tuple<string, Func<CastOrProductionTeamExportModel, Object>>(
                                                  "LastModifiedOn",
                                                  (data) => data.LastModified.GetInvariantLongDate()),
                           new Tuple<string, Func<CastOrProductionTeamExportModel, Object>>(
                                                  "LastModifiedBy",
                                                  (data) => data.UserModified.GetUserName())
                       };
        }
    }
}

/*
 * Defines the CSV 1.5 columns for ts_DataRoleType records. Each entry pairs a header name with a
 * read from one record, and the inherited CsvDataBuilder consumes the pairs.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_5
{
    public class RoleCategoryDataBuilder : CsvDataBuilder<ts_DataRoleType>
    {
        protected override Tuple<string, Func<ts_DataRoleType, object>>[] InitializeFunctions()
        {
            // There are five entries (3 + 2). Header and property names differ here:
            // RoleCategoryId reads RoleTypeId and TypeId reads RoleTypeCategoryId, so a rename on
            // either side must keep that pairing. Only Name goes through ConvertLineBreaks, and
            // the ids are returned as stored.
            return new Tuple<string, Func<ts_DataRoleType, object>>[3 + 2]
            {
                Tuple.Create<string, Func<ts_DataRoleType, object>>("RoleCategoryId", (ts_DataRoleType data) => data.RoleTypeId),
                Tuple.Create<string, Func<ts_DataRoleType, object>>("Name", (ts_DataRoleType data) => ExportHelper.ConvertLineBreaks(data.Name)),
                Tuple.Create<string, Func<ts_DataRoleType, object>>("TypeId", (ts_DataRoleType data) => data.RoleTypeCategoryId),
                Tuple.Create<string, Func<ts_DataRoleType, object>>("LastModifiedOn", (ts_DataRoleType production) => ExportHelper.GetInvariantLongDate(production.LastModified)),
                Tuple.Create<string, Func<ts_DataRoleType, object>>("LastModifiedBy", (ts_DataRoleType production) => ExportHelper.GetUserName(production.UserModified))
            };
        }
    }
}

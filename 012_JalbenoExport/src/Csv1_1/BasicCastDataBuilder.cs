/*
 * Flattens basic cast entries, grouped by role and group position, into CSV rows with one role,
 * four person columns, a season and a sort value. The columns are declared as header and extractor
 * pairs for the CsvDataBuilder base.
 */
using System;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_1
{
    /// <summary>
    /// Rows are BasicCastsByRoleGroupPosition objects, whose accessor methods the column functions
    /// call directly.
    /// </summary>
    public class BasicCastDataBuilder : CsvDataBuilder<BasicCastsByRoleGroupPosition>
    {
        /// <summary>
        /// Initializes all columns that will processed for each <see cref="BasicCastsByRoleGroupPosition"/> to create
        /// the CSV file after the call of <see cref="CsvDataBuilder{T}.BuildCsvStream(System.Collections.Generic.List{T})"/>
        /// </summary>
        /// <returns></returns>
        protected override Tuple<string, Func<BasicCastsByRoleGroupPosition, object>>[] InitializeFunctions()
        {
            // PersonId1 calls GetPersonIdOrDefault without an argument, while PersonId2 to
            // PersonId4 pass 1, 2 and 3, so each header number is one more than the value handed
            // over. A fifth column would follow with 4. A missing Season writes 0 instead of
            // reading SeasonId. The modification date and user come from the methods
            // GetLastModified and GetLastUserModified, not from properties.
            return new Tuple<string, Func<BasicCastsByRoleGroupPosition, object>>[] {
                new Tuple<string, Func<BasicCastsByRoleGroupPosition, object>>("RoleId",(data) => data.Role.RoleId),
                new Tuple<string, Func<BasicCastsByRoleGroupPosition, object>>("PersonId1",(data) => data.GetPersonIdOrDefault()),                
                new Tuple<string, Func<BasicCastsByRoleGroupPosition, object>>("PersonId2",(data) => data.GetPersonIdOrDefault(1)),                
                new Tuple<string, Func<BasicCastsByRoleGroupPosition, object>>("PersonId3",(data) => data.GetPersonIdOrDefault(2)),                
                new Tuple<string, Func<BasicCastsByRoleGroupPosition, object>>("PersonId4",(data) => data.GetPersonIdOrDefault(3)),                
                new Tuple<string, Func<BasicCastsByRoleGroupPosition, object>>("SeasonId",(data) => data.Season == null ? 0 : data.Season.SeasonId),                
                new Tuple<string, Func<BasicCastsByRoleGroupPosition, object>>("Sort",(data) => data.GroupPosition),
                new Tuple<string, Func<BasicCastsByRoleGroupPosition, object>>("LastModifiedOn",(data) => ExportHelper.GetInvariantLongDate(data.GetLastModified())),
                new Tuple<string, Func<BasicCastsByRoleGroupPosition, object>>("LastModifiedBy",(data) => ExportHelper.GetUserName(data.GetLastUserModified()))
            };
        }
    }
}

using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Jalbeno.DataClasses.Connection;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Dispo.DataCleaning;

/// <summary>
/// The id list parameter of the cleaning procedures (a table-valued parameter of one int column "Id"); TsDBA's
/// assembly has no SqlClient, so the helper sits beside its callers.
/// </summary>
public static class TsDBAExtensions
{
    extension(TsDBA)
    {
        /// <summary>No ids (null or empty) give an empty table, which the procedures read as "no filter".</summary>
        public static SqlParameter GetSqlParameterIdFilterTable(string name, [CanBeNull] IEnumerable<int> ids)
        {
            var table = new DataTable();
            table.Columns.Add("Id", typeof(int));
            foreach (var id in ids ?? [])
                table.Rows.Add(id);
            return new SqlParameter(name, SqlDbType.Structured) { TypeName = "dbo.IdFilterTable", Value = table };
        }
    }
}

/*
 * Loads audition field values: all rows, or the rows whose AuditionId matches the given audition,
 * which is read for its key.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses
{
    public class ts_DataAuditionFieldData_C : ts_DataBase_C<ts_DataAuditionFieldData>
    {
        public ts_DataAuditionFieldData_C(TsDBA connection) : base(connection) { }
        /// <summary>The field values of the audition.</summary>
        public ts_DataAuditionFieldData_C(TsDBA connection, ts_DataAudition audition) : base(connection, new ByColumn("AuditionId", audition.AuditionId), null) { }
    }
}

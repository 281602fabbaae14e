/*
 * A collection of qualifications over ts_DataBase_C, created from a connection and, optionally,
 * one key.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses
{
    public class ts_DataQualification_C : ts_DataBase_C<ts_DataQualification>
    {
        public ts_DataQualification_C(TsDBA connection) : base(connection) { }
        public ts_DataQualification_C(TsDBA connection, int id) : base(connection, id) { }
    }
}

/*
 * Loads communication types: all of them, or the one with the given key.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Personal
{
    public class ts_DataCommunicationType_C : ts_DataBase_C<ts_DataCommunicationType>
    {
        public ts_DataCommunicationType_C(TsDBA connection) : base(connection) { }
        public ts_DataCommunicationType_C(TsDBA connection, int id) : base(connection, id) { }
    }
}

/*
 * Loads note kinds from a connection, either every row or only the one with the given key.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Personal
{
    public class ts_DataPersonMemoType_C : ts_DataBase_C<ts_DataPersonMemoType>
    {
        public ts_DataPersonMemoType_C(TsDBA connection) : base(connection) { }
        public ts_DataPersonMemoType_C(TsDBA connection, int id) : base(connection, id) { }
    }
}

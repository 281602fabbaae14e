/*
 * A collection of version rows searched by the database version check.
 */
namespace Jalbeno.DataClasses.Connection
{
    public class ts_DataVersion_C : ts_DataBase_C<ts_DataVersion>
    {
        public ts_DataVersion_C(TsDBA connection) : base(connection) { }
    }
}

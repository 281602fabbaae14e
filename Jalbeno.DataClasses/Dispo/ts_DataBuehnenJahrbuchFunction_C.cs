using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>Loader of the yearbook functions. The yearbook tables are not part of every schema: without the table it holds no rows.</summary>
    public class ts_DataBuehnenJahrbuchFunction_C : ts_DataBase_C<ts_DataBuehnenJahrbuchFunction>
    {
        public ts_DataBuehnenJahrbuchFunction_C(TsDBA connection)
            : base(connection, connection?.FindTable(ts_DataBase.GetTableInfo(typeof(ts_DataBuehnenJahrbuchFunction)).TableNames) != null) { }
    }
}

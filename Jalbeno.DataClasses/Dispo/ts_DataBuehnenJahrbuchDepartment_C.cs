using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>Loader of the yearbook departments. The yearbook tables are not part of every schema: without the table it holds no rows.</summary>
    public class ts_DataBuehnenJahrbuchDepartment_C : ts_DataBase_C<ts_DataBuehnenJahrbuchDepartment>
    {
        public ts_DataBuehnenJahrbuchDepartment_C(TsDBA connection)
            : base(connection, connection?.FindTable(ts_DataBase.GetTableInfo(typeof(ts_DataBuehnenJahrbuchDepartment)).TableNames) != null) { }
    }
}

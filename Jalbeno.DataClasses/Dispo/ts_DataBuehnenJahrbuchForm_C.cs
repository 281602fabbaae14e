using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>Loader of the yearbook forms. The yearbook tables are not part of every schema: without the table it holds no rows.</summary>
    public class ts_DataBuehnenJahrbuchForm_C : ts_DataBase_C<ts_DataBuehnenJahrbuchForm>
    {
        public ts_DataBuehnenJahrbuchForm_C(TsDBA connection)
            : base(connection, connection?.FindTable(ts_DataBase.GetTableInfo(typeof(ts_DataBuehnenJahrbuchForm)).TableNames) != null) { }
    }
}

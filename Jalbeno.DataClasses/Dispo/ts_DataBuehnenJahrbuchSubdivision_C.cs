using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>Loader of the yearbook subdivisions. The yearbook tables are not part of every schema: without the table it holds no rows.</summary>
    public class ts_DataBuehnenJahrbuchSubdivision_C : ts_DataBase_C<ts_DataBuehnenJahrbuchSubdivision>
    {
        public ts_DataBuehnenJahrbuchSubdivision_C(TsDBA connection)
            : base(connection, connection?.FindTable(ts_DataBase.GetTableInfo(typeof(ts_DataBuehnenJahrbuchSubdivision)).TableNames) != null) { }
    }
}

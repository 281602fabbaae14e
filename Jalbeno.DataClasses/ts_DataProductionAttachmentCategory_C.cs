/*
 * A collection of production attachment categories over ts_DataBase_C, created from a connection
 * and, optionally, one row's key.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses
{
    public class ts_DataProductionAttachmentCategory_C : ts_DataBase_C<ts_DataProductionAttachmentCategory>
    {
        public ts_DataProductionAttachmentCategory_C(TsDBA connection) : base(connection) { }
        public ts_DataProductionAttachmentCategory_C(TsDBA connection, int id) : base(connection, id) { }
    }
}

/*
 * Loads attachment categories from a connection, either every row or the one whose key is
 * categoryId.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Personal
{
    public class ts_DataPersonAttachmentCategory_C : ts_DataBase_C<ts_DataPersonAttachmentCategory>
    {
        public ts_DataPersonAttachmentCategory_C(TsDBA connection) : base(connection) { }
        public ts_DataPersonAttachmentCategory_C(TsDBA connection, int categoryId) : base(connection, categoryId) { }
    }
}

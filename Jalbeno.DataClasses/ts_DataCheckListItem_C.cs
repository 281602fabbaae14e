/*
 * Loads checklist items: all of them, one by key, or those any given filter selects, such as the
 * column filter ChildCheckListItems passes.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses
{
    public class ts_DataCheckListItem_C : ts_DataBase_C<ts_DataCheckListItem>
    {
        public ts_DataCheckListItem_C(TsDBA connection) : base(connection) { }
        public ts_DataCheckListItem_C(TsDBA connection, int id) : base(connection, id) { }
        public ts_DataCheckListItem_C(TsDBA connection, ts_DataFilter filter) : base(connection, filter, null) { }
    }
}

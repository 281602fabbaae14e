/*
 * Loads condition rows, either all of them or one by id. The resource object's condition lookup
 * uses this collection type.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Dispo
{
    public class ts_DataResourceObjectCondition_C : ts_DataBase_C<ts_DataResourceObjectCondition>
    {
        public ts_DataResourceObjectCondition_C(TsDBA connection) : base(connection) { }
        public ts_DataResourceObjectCondition_C(TsDBA connection, int conditionId) : base(connection, conditionId) { }
    }
}

/*
 * Loads person status rows by connection alone, by primary key, or by a filter with an optional
 * user context. When the filter asks for it, the persons of the loaded rows are also fetched into
 * the data cache.
 */
using System.Linq;
using Jalbeno.DataClasses.Connection;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Security;

namespace Jalbeno.DataClasses.Personal
{
    public class ts_DataPersStatus_C : ts_DataBase_C<ts_DataPersStatus>
    {
        public ts_DataPersStatus_C(TsDBA connection) : base(connection, false) { }
        public ts_DataPersStatus_C(TsDBA connection, int personStatusId) : base(connection, personStatusId) { }
        public ts_DataPersStatus_C(TsDBA connection, PersStatusFilter filter) : this(connection, filter, null) { }

        public ts_DataPersStatus_C(TsDBA connection, PersStatusFilter filter, ts_DataUser userContext) : base(connection, filter, userContext)
        {
            // This runs after the base constructor has loaded the rows, so the Select sees them.
            // Distinct asks for each person once. A null filter, or PreloadPersons false or null,
            // skips the preload.
            if (filter?.PreloadPersons == true)
                ts_evt.DataCache.GetDataByPrimaryKeysOrDefault<ts_DataPerson_C, ts_DataPerson>(this.Select(n => n.PersonId).Distinct());
        }
    }
}

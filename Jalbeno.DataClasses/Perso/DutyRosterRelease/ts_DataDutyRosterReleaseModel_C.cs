/*
 * Collection of release models, built from a connection alone or from a connection and one model
 * id, both passed on to the base collection.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Perso.DutyRosterRelease
{
    public class ts_DataDutyRosterReleaseModel_C : ts_DataBase_C<ts_DataDutyRosterReleaseModel>
    {
        public ts_DataDutyRosterReleaseModel_C(TsDBA connection) : base(connection) { }
        public ts_DataDutyRosterReleaseModel_C(TsDBA connection, int modelId) : base(connection, modelId) { }
    }
}

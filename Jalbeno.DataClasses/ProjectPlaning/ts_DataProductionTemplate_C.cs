/*
 * Loads production templates into a collection: every template, or the one with the given
 * ProductionTemplateId.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.ProjectPlaning
{
    public class ts_DataProductionTemplate_C : ts_DataBase_C<ts_DataProductionTemplate>
    {
        public ts_DataProductionTemplate_C(TsDBA connection) : base(connection) { }
        public ts_DataProductionTemplate_C(TsDBA connection, int id) : base(connection, id) { }
    }
}

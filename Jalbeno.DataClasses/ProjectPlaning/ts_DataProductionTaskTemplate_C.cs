/*
 * Loads production task templates: every row, one by key, or all rows whose ProductionTemplateId
 * matches a given template, sub-tasks included, since no parent condition is set.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.ProjectPlaning
{
    public class ts_DataProductionTaskTemplate_C : ts_DataBase_C<ts_DataProductionTaskTemplate>
    {
        public ts_DataProductionTaskTemplate_C(TsDBA connection) : base(connection) { }
        public ts_DataProductionTaskTemplate_C(TsDBA connection, int id) : base(connection, id) { }
        /// <summary>The task templates of a production template.</summary>
        public ts_DataProductionTaskTemplate_C(TsDBA connection, ts_DataProductionTemplate template) : base(connection, new ByColumn("ProductionTemplateId", template.ProductionTemplateId), null) { }
    }
}

/*
 * Loads audition work-role links: all of them, or those whose AuditionId matches the audition, as
 * ts_DataAudition.WorkRoles does for a saved audition.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses
{
    public class ts_DataAudition_WorkRoles_C : ts_DataBase_C<ts_DataAudition_WorkRoles>
    {
        public ts_DataAudition_WorkRoles_C(TsDBA connection) : base(connection) { }
        /// <summary>The work roles of the audition.</summary>
        public ts_DataAudition_WorkRoles_C(TsDBA connection, ts_DataAudition audition) : base(connection, new ByColumn("AuditionId", audition.AuditionId), null) { }
    }
}

/*
 * Typed collection of repertoire entries, chosen by one person, several persons or one work role.
 * The persons constructor takes each PersonId once through Distinct before building the
 * ColumnFilter, so a person listed twice adds only one value. A null persons sequence makes Select
 * throw.
 */
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Connection;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.DataClasses.Dispo
{
    public class ts_DataWorkVersionRoleRepertoire_C : ts_DataBase_C<ts_DataWorkVersionRoleRepertoire>
    {
        public ts_DataWorkVersionRoleRepertoire_C(TsDBA connection) : base(connection) { }
        /// <summary>The repertoire of the person.</summary>
        public ts_DataWorkVersionRoleRepertoire_C(TsDBA connection, ts_DataPerson person) : base(connection, new ByColumn("PersonId", person.PersonId), null) { }
        /// <summary>The repertoire of the persons.</summary>
        public ts_DataWorkVersionRoleRepertoire_C(TsDBA connection, IEnumerable<ts_DataPerson> persons)
            : base(connection, new ColumnFilter("PersonId", persons.Select(n => (object)n.PersonId).Distinct()), null) { }
        /// <summary>The persons who have the work role in their repertoire.</summary>
        public ts_DataWorkVersionRoleRepertoire_C(TsDBA connection, ts_DataWorkVersionRole workRole) : base(connection, new ByColumn("WorkVersionRoleId", workRole.WorkVersionRoleId), null) { }
    }
}

/*
 * Loads auditions in four ways: all, one by key, a person's auditions by PersonId, or those tied
 * to a cast by CastId.
 */
using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses
{
    public class ts_DataAudition_C : ts_DataBase_C<ts_DataAudition>
    {
        /// <summary>
        /// With a null connection the base reads no row, and the list stays empty.
        /// </summary>
        public ts_DataAudition_C(TsDBA connection) : base(connection) { }
        public ts_DataAudition_C(TsDBA connection, int auditionId) : base(connection, auditionId) { }
        /// <summary>The auditions of the person.</summary>
        public ts_DataAudition_C(TsDBA connection, Personal.ts_DataPerson person) : base(connection, new ByColumn("PersonId", person.PersonId), null) { }
        /// <summary>The audition held as the cast.</summary>
        public ts_DataAudition_C(TsDBA connection, Dispo.ts_DataCast cast) : base(connection, new ByColumn("CastId", cast.CastId), null) { }
    }
}

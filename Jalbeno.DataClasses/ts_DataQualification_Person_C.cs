/*
 * Loads a person's qualification rows over ts_DataBase_C: all rows, one by key, all of one person
 * through ByColumn on PersonId, or those a contract names. For the contract case, the contract's
 * qualification links are read first over the same connection, and their QualificationPersonId
 * values are passed on as a key list.
 */
using System.Linq;
using Jalbeno.DataClasses.Connection;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.DataClasses
{
    public class ts_DataQualification_Person_C : ts_DataBase_C<ts_DataQualification_Person>
    {
        public ts_DataQualification_Person_C(TsDBA connection) : base(connection) { }
        public ts_DataQualification_Person_C(TsDBA connection, int id) : base(connection, id) { }
        public ts_DataQualification_Person_C(TsDBA connection, ts_DataPerson person) : base(connection, new ByColumn("PersonId", person.PersonId), null) { }

        /// <summary>The person's qualifications a contract is for (ContractQualificationPersons of the contract).</summary>
        public ts_DataQualification_Person_C(TsDBA connection, ts_DataContract contract)
            : base(connection, new ts_DataContractQualification_C(connection, contract).Select(n => n.QualificationPersonId).ToList()) { }
    }
}

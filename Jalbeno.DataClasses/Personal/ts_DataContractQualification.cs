/*
 * Links a contract to one qualification record of its person, and resolves the qualification
 * through that record.
 */
using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Personal
{
    /// <summary>A qualification of the person that a contract is for (table ContractQualificationPersons).</summary>
    [ts_Table("ContractQualificationPersonId", "ContractQualificationPeople", "ContractQualificationPersons", "ContractQualificationPerson")]
    public class ts_DataContractQualification : ts_DataBase
    {
        public int ContractQualificationPersonId => Get<int>("ContractQualificationPersonId");
        public int ContractId { get => Get<int>("ContractId"); set => Set("ContractId", value); }
        public int QualificationPersonId { get => Get<int>("QualificationPersonId"); set => Set("QualificationPersonId", value); }

        /// <summary>
        /// Reads the person qualification row by QualificationPersonId on each access, bypassing
        /// the data cache, and falls back to ts_evt.aktConnection without a connection. Find with
        /// an always-true predicate picks the first loaded row; with none found, the result is
        /// null.
        /// </summary>
        public ts_DataQualification Qualification
            => new ts_DataQualification_Person_C(Connection ?? ts_evt.aktConnection, QualificationPersonId).Find(_ => true)?.Qualification;
    }
}

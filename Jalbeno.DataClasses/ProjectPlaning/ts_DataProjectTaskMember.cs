/*
 * Maps one ProjectTaskMembers row to properties that read and write named columns through the base
 * class's Get and Set. Person is computed on each access by looking PersonId up in the shared data
 * cache, so it follows later changes to PersonId.
 */
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.DataClasses.ProjectPlaning
{
    /// <summary>A person (on a contract, if given) assigned to a project task (table ProjectTaskMembers).</summary>
    [ts_Table("ProjectTaskMemberId", "ProjectTaskMembers", "ProjectTaskMember")]
    public class ts_DataProjectTaskMember : ts_DataBase
    {
        public int ProjectTaskMemberId => Get<int>("ProjectTaskMemberId");
        public int ProjectTaskId { get => Get<int>("ProjectTaskId"); set => Set("ProjectTaskId", value); }
        public int PersonId { get => Get<int>("PersonId"); set => Set("PersonId", value); }
        /// <summary>
        /// Nullable because a member need not be tied to a contract.
        /// </summary>
        public int? ContractId { get => Get<int?>("ContractId"); set => Set("ContractId", value); }
        public string Note { get => Get<string>("Note"); set => Set("Note", value); }
        /// <summary>Whether the person leads the task.</summary>
        public bool IsInCharge { get => Get<bool>("IsInCharge"); set => Set("IsInCharge", value); }
        public ts_DataPerson Person => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataPerson_C, ts_DataPerson>(PersonId);
    }
}

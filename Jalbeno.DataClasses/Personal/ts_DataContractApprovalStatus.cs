/*
 * Maps one row of ContractApprovalStatuses to typed properties through the base's Get and Set by
 * column name.
 */
namespace Jalbeno.DataClasses.Personal
{
    /// <summary>An approval status of contracts (table ContractApprovalStatuses), of one of the kinds in ContractStatusTyp.</summary>
    [ts_Table("ContractApprovalStatusId", "ContractApprovalStatuses", "ContractApprovalStatus")]
    public class ts_DataContractApprovalStatus : ts_DataBase
    {
        /// <summary>
        /// The numbers are the values stored in StatusTyp, so renumbering a member changes the
        /// meaning of rows already saved.
        /// </summary>
        public enum ContractStatusTyp
        {
            Unknown = 0,
            Requested = 1,
            Fiction = 2,
            Approved = 3,
            Declined = 4,
        }

        public int ContractApprovalStatusId => Get<int>("ContractApprovalStatusId");
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        public string ShortName { get => Get<string>("ShortName"); set => Set("ShortName", value); }
        public short? Sort { get => Get<short?>("Sort"); set => Set("Sort", value); }
        /// <summary>
        /// The setter casts the kind to short before storing it; the getter turns the stored number
        /// back into ContractStatusTyp.
        /// </summary>
        public ContractStatusTyp StatusTyp { get => Get<ContractStatusTyp>("StatusTyp"); set => Set("StatusTyp", (short)value); }

        /// <summary>
        /// Shows the status by its Name, which is null when no name is stored.
        /// </summary>
        public override string ToString() => Name;
    }
}

/*
 * Row of AllocationGroups with a number and a description, used to group payment orders and
 * contracts; the description is its text form.
 */
namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>An allocation group of payment orders and contracts (table AllocationGroups).</summary>
    [ts_Table("AllocationGroupId", "AllocationGroups", "AllocationGroup")]
    public class ts_DataAllocationGroup : ts_DataBase
    {
        public int AllocationGroupId => Get<int>("AllocationGroupId");
        public string AllocationGroupNo { get => Get<string>("AllocationGroupNo"); set => Set("AllocationGroupNo", value); }
        public string AllocationGroupDescription { get => Get<string>("AllocationGroupDescription"); set => Set("AllocationGroupDescription", value); }
        /// <summary>
        /// Shows the description rather than the number, so two groups with equal descriptions look
        /// alike.
        /// </summary>
        public override string ToString() => AllocationGroupDescription;
    }
}

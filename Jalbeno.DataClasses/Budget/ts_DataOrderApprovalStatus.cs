namespace Jalbeno.DataClasses.Budget
{
    /// <summary>An approval status of orders (table OrderApprovalStatuses); CheckBudget marks statuses whose orders count against budgets.</summary>
    [ts_Table("OrderApprovalStatusId", "OrderApprovalStatuses", "OrderApprovalStatus")]
    public class ts_DataOrderApprovalStatus : ts_DataBase
    {
        public int OrderApprovalStatusId => Get<int>("OrderApprovalStatusId");
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        public bool CheckBudget { get => Get<bool>("CheckBudget"); set => Set("CheckBudget", value); }
        public override string ToString() => Name;
    }
}

/*
 * Wraps a row of table BudgetItems: each property reads or writes a named column through the base
 * Get and Set. Some column names differ from the property names, e.g. Number is stored in
 * BudgetItemNo.
 */
namespace Jalbeno.DataClasses.Budget
{
    /// <summary>A budget item (table BudgetItems), possibly below a parent one.</summary>
    [ts_Table("BudgetItemId", "BudgetItems", "BudgetItem")]
    public class ts_DataBudgetItem : ts_DataBase
    {
        /// <summary>
        /// The key has no setter here.
        /// </summary>
        public int BudgetItemId => Get<int>("BudgetItemId");
        public string Number { get => Get<string>("BudgetItemNo"); set => Set("BudgetItemNo", value); }
        public string Description { get => Get<string>("BudgetItemDescription"); set => Set("BudgetItemDescription", value); }
        public string DescriptionEN { get => Get<string>("BudgetItemDescriptionEn"); set => Set("BudgetItemDescriptionEn", value); }
        public string AccountGroup { get => Get<string>("AccountGroup"); set => Set("AccountGroup", value); }
        public string ChapterNumber { get => Get<string>("ChapterNumber"); set => Set("ChapterNumber", value); }
        public int? ParentBudgetItemId { get => Get<int?>("ParentBudgetItemId"); set => Set("ParentBudgetItemId", value); }
        public int? CostTypeId { get => Get<int?>("CostTypeId"); set => Set("CostTypeId", value); }
        public bool IsIncome { get => Get<bool>("IsIncome"); set => Set("IsIncome", value); }

        /// <summary>
        /// Displays show Description, not DescriptionEN.
        /// </summary>
        public override string ToString() => Description;
    }
}

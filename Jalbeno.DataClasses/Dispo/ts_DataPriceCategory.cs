/*
 * Row of table PriceCategories keyed by PriceCategoryId, with a name, a short name and an inactive
 * flag, each read and written by column name.
 */
namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>A price category of tickets (table PriceCategories).</summary>
    [ts_Table("PriceCategoryId", "PriceCategories", "PriceCategory")]
    public class ts_DataPriceCategory : ts_DataBase
    {
        public int PriceCategoryId => Get<int>("PriceCategoryId");
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        public string ShortName { get => Get<string>("ShortName"); set => Set("ShortName", value); }
        /// <summary>
        /// The flag is only stored here; nothing in this class filters rows on it.
        /// </summary>
        public bool IsInactive { get => Get<bool>("IsInactive"); set => Set("IsInactive", value); }

        public override string ToString() => Name;
    }
}

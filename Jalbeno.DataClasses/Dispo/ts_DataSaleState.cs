/*
 * Maps one SaleStates row through the base Get and Set. EnglishName reads and writes the NameEn
 * column, and Name serves as the display text.
 */
namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>A sale state of tickets (table SaleStates).</summary>
    [ts_Table("SaleStateId", "SaleStates", "SaleState")]
    public class ts_DataSaleState : ts_DataBase
    {
        public int SaleStateId => Get<int>("SaleStateId");
        public string ShortName { get => Get<string>("ShortName"); set => Set("ShortName", value); }
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        public string EnglishName { get => Get<string>("NameEn"); set => Set("NameEn", value); }

        public override string ToString() => Name;
    }
}

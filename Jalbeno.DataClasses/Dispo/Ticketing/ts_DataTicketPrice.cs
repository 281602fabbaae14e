/*
 * Maps one TicketPrices row onto typed properties, each reading or writing the column of the same
 * name through the base row's Get and Set.
 */
namespace Jalbeno.DataClasses.Dispo.Ticketing
{
    /// <summary>The price of a seat group in a price category and season (table TicketPrices).</summary>
    [ts_Table("TicketPriceId", "TicketPrices", "TicketPrice")]
    public class ts_DataTicketPrice : ts_DataBase
    {
        /// <summary>
        /// The key has a getter only, so code can read it but not assign it here.
        /// </summary>
        public int TicketPriceId => Get<int>("TicketPriceId");
        public int SeasonId { get => Get<int>("SeasonId"); set => Set("SeasonId", value); }
        public int SeatGroupId { get => Get<int>("SeatGroupId"); set => Set("SeatGroupId", value); }
        public int SeatingPlanPriceCategoryId { get => Get<int>("SeatingPlanPriceCategoryId"); set => Set("SeatingPlanPriceCategoryId", value); }
        public double PriceValue { get => Get<double>("PriceValue"); set => Set("PriceValue", value); }
    }
}

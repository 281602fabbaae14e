/*
 * Maps one row of SeatGroups to a typed record: a named group of seats in one seating plan,
 * holding its order number and seat count.
 */
namespace Jalbeno.DataClasses.Dispo.Ticketing
{
    /// <summary>A group of seats of a seating plan (table SeatGroups).</summary>
    [ts_Table("SeatGroupId", "SeatGroups", "SeatGroup")]
    public class ts_DataSeatGroup : ts_DataBase
    {
        /// <summary>
        /// Reads the SeatGroupId column under a different property name. It has no setter because
        /// it is the table key.
        /// </summary>
        public int SeatingGroupId => Get<int>("SeatGroupId");
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        public int SeatingPlanId { get => Get<int>("SeatingPlanId"); set => Set("SeatingPlanId", value); }
        public int OrderNo { get => Get<int>("OrderNo"); set => Set("OrderNo", value); }
        public short NumberOfSeats { get => Get<short>("NumberOfSeats"); set => Set("NumberOfSeats", value); }

        public override string ToString() => Name;
    }
}

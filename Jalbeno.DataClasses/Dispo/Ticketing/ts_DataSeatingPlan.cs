/*
 * Maps one row of SeatingPlans to a typed record: a named plan for one location, with an order
 * number and an inactive flag.
 */
namespace Jalbeno.DataClasses.Dispo.Ticketing
{
    /// <summary>A seating plan of a stage (table SeatingPlans).</summary>
    [ts_Table("SeatingPlanId", "SeatingPlans", "SeatingPlan")]
    public class ts_DataSeatingPlan : ts_DataBase
    {
        public int SeatingPlanId => Get<int>("SeatingPlanId");
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        public int LocationId { get => Get<int>("LocationId"); set => Set("LocationId", value); }
        public int OrderNo { get => Get<int>("OrderNo"); set => Set("OrderNo", value); }
        /// <summary>
        /// Only marks the plan as inactive; nothing in this class filters on this flag.
        /// </summary>
        public bool IsInactive { get => Get<bool>("IsInactive"); set => Set("IsInactive", value); }

        public override string ToString() => Name;
    }
}

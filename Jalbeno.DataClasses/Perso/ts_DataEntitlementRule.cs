namespace Jalbeno.DataClasses.Perso
{
    /// <summary>A step of an entitlement model (table EntitlementRules): from FromYear (years of age or service) on, Days days.</summary>
    [ts_Table("EntitlementRuleId", "EntitlementRules", "EntitlementRule")]
    public class ts_DataEntitlementRule : ts_DataBase
    {
        public int EntitlementRuleId => Get<int>("EntitlementRuleId");
        public int? EntitlementRuleModelId { get => Get<int?>("EntitlementRuleModelId"); set => Set("EntitlementRuleModelId", value); }
        public short FromYear { get => Get<short>("FromYear"); set => Set("FromYear", value); }
        public double Days { get => Get<double>("Days"); set => Set("Days", value); }
    }
}

/*
 * Maps one SubscriptionGroups row to its id and a read-write Name, which is also the display text;
 * subscription types refer to it through SubscriptionGroupId.
 */
namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>A group of subscription types (table SubscriptionGroups).</summary>
    [ts_Table("SubscriptionGroupId", "SubscriptionGroups", "SubscriptionGroup")]
    public class ts_DataSubscriptionGroup : ts_DataBase
    {
        public int SubscriptionGroupId => Get<int>("SubscriptionGroupId");
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }

        public override string ToString() => Name;
    }
}

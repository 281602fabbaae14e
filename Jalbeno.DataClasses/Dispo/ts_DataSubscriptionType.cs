namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>A kind of subscription (table SubscriptionTypes).</summary>
    [ts_Table("SubscriptionTypeId", "SubscriptionTypes", "SubscriptionType")]
    public class ts_DataSubscriptionType : ts_DataBase
    {
        public int SubscriptionTypeId => Get<int>("SubscriptionTypeId");
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        public string ShortName { get => Get<string>("ShortName"); set => Set("ShortName", value); }
        public string LongName { get => Get<string>("LongName"); set => Set("LongName", value); }
        public short Sort { get => Get<short>("Sort"); set => Set("Sort", value); }

        public override string ToString() => Name;
    }
}

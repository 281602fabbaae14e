namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>A kind of subscription (table SubscriptionTypes).</summary>
    [ts_Table("SubscriptionTypeId", "SubscriptionTypes", "SubscriptionType")]
    public class ts_DataSubscriptionType : ts_DataBase
    {
        /// <summary>When the performances of a subscription may start (TimeOfDayRule); Any puts no rule.</summary>
        [System.Flags]
        public enum TimeOfDay : byte
        {
            Any = 0,
            Afternoon = 1,
            Evening = 2,
        }

        public int SubscriptionTypeId => Get<int>("SubscriptionTypeId");
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        public string ShortName { get => Get<string>("ShortName"); set => Set("ShortName", value); }
        public string LongName { get => Get<string>("LongName"); set => Set("LongName", value); }
        public short Sort { get => Get<short>("Sort"); set => Set("Sort", value); }
        public TimeOfDay TimeOfDayRule { get => Get<TimeOfDay>("TimeOfDayRule"); set => Set("TimeOfDayRule", (byte)value); }

        public override string ToString() => Name;
    }
}

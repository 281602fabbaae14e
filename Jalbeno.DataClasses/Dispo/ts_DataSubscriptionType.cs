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

        /// <summary>Whether a premiere may be part of the subscription (SubscriptionTypes.PremiereRule); the tree names none of the codes.</summary>
        public enum PremiereRule : byte
        {
            None = 0
        }

        /// <summary>The week days the subscription's performances may fall on.</summary>
        public DayOfWeekFlag WeekDays
        {
            get
            {
                var days = DayOfWeekFlag.None;
                string[] columns = { "Mon", "Die", "Mit", "Don", "Fre", "Sam", "Son" };
                for (var i = 0; i < columns.Length; i++)
                    if (Get<bool?>(columns[i]) == true) days |= (DayOfWeekFlag)(1 << i);
                return days;
            }
        }
        public PremiereRule OnPremiere { get => Get<PremiereRule>("PremiereRule"); set => Set("PremiereRule", (byte)value); }
        public bool IsChoiceSubscription { get => Get<bool>("IsChoiceSubscription"); set => Set("IsChoiceSubscription", value); }
        public bool IsProductionsChoiceSubscription { get => Get<bool>("IsProductionsChoiceSubscription"); set => Set("IsProductionsChoiceSubscription", value); }
        public bool NotOnBankHolidays { get => Get<bool>("NotOnBankHolidays"); set => Set("NotOnBankHolidays", value); }
        public bool NotInSchoolHoliday { get => Get<bool>("XNotInSchoolHoliday"); set => Set("XNotInSchoolHoliday", value); }
        /// <summary>How many performances may fall in school holidays.</summary>
        public int NumberInSchoolHoliday { get => Get<byte>("NumberInSchoolHoliday"); set => Set("NumberInSchoolHoliday", (byte)value); }
        /// <summary>The least number of days between two performances.</summary>
        public int DaysBetween { get => Get<byte>("DaysBetweenRule"); set => Set("DaysBetweenRule", (byte)value); }
        /// <summary>How many performances the subscription has.</summary>
        public int CountPerformances { get => Get<byte?>("AnzVst") ?? 0; set => Set("AnzVst", (byte)value); }
        public string RegionCodes { get => Get<string>("RegionCodes"); set => Set("RegionCodes", value); }
        public string NumberOfPerformancesRules { get => Get<string>("NumberOfPerformancesRules"); set => Set("NumberOfPerformancesRules", value); }
        public int? SubscriptionGroupId { get => Get<int?>("SubscriptionGroupId"); set => Set("SubscriptionGroupId", value); }
        public ts_DataSubscriptionGroup SubscriptionGroup => Global.ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataSubscriptionGroup_C, ts_DataSubscriptionGroup>(SubscriptionGroupId);

        public int? MainSubscriptionTypeId { get => Get<int?>("MainSubscriptionTypeId"); set => Set("MainSubscriptionTypeId", value); }
        /// <summary>The main type a sub-type belongs to; a main type is its own.</summary>
        public ts_DataSubscriptionType MainSubscription
            => (MainSubscriptionTypeId is int id ? Global.ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataSubscriptionType_C, ts_DataSubscriptionType>(id) : null) ?? this;
    }
}

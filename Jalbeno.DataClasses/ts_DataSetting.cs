namespace Jalbeno.DataClasses
{
    /// <summary>A stored setting (table Settings): global, or a user's own (UC = user, not global).</summary>
    [ts_Table("SettingId", "Settings", "Setting")]
    public class ts_DataSetting : ts_DataBase
    {
        public int SettingId => Get<int>("SettingId");
        public string Section { get => Get<string>("Section"); set => Set("Section", value); }
        public string KeyName { get => Get<string>("KeyName"); set => Set("KeyName", value); }
        public string Context { get => Get<string>("Context"); set => Set("Context", value); }
        public string DataValue { get => Get<string>("DataValue"); set => Set("DataValue", value); }
        public bool IsGlobalSetting { get => Get<bool>("IsGlobalSetting"); set => Set("IsGlobalSetting", value); }

        /// <summary>Settings known by name: each is stored under its name in the section "Settings".</summary>
        public enum eSetting
        {
            HideOwnContractPlanForUnemployed,
        }

        /// <summary>The kind of value of a known setting.</summary>
        public enum eType
        {
            String,
            Bool,
            Int,
        }
    }
}

namespace Jalbeno.DataClasses.Security
{
    /// <summary>
    /// A user's default for all features not switched one by one (table UserFeatureDefaults, one row a user at most).
    /// </summary>
    [ts_Table("UserId", "UserFeatureDefaults", "UserFeatureDefault")]
    public class ts_DataUserFeatureDefault : ts_DataBase
    {
        public int UserId { get => Get<int>("UserId"); set => Set("UserId", value); }
        public bool IsAvailable { get => Get<bool>("IsAvailable"); set => Set("IsAvailable", value); }
        /// <summary>The default comes from a group of the user, not from the user's own choice.</summary>
        public bool IsInherited { get => Get<bool>("IsInherited"); set => Set("IsInherited", value); }

        public override string ToString() => $"{UserId}: {IsAvailable}";
    }
}

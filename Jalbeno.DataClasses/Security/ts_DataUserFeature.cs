namespace Jalbeno.DataClasses.Security
{
    /// <summary>A feature switched on or off for a user (table UserFeatures); absent rows leave the user's default.</summary>
    [ts_Table("UserFeatureId", "UserFeatures", "UserFeature")]
    public class ts_DataUserFeature : ts_DataBase
    {
        public int UserFeatureId => Get<int>("UserFeatureId");
        public int UserId { get => Get<int>("UserId"); set => Set("UserId", value); }
        public string FeatureId { get => Get<string>("FeatureId"); set => Set("FeatureId", value); }
        public bool IsAvailable { get => Get<bool>("IsAvailable"); set => Set("IsAvailable", value); }
        /// <summary>The switch comes from a group of the user, not from the user's own choice.</summary>
        public bool IsInherited { get => Get<bool>("IsInherited"); set => Set("IsInherited", value); }

        public override string ToString() => $"{FeatureId}: {IsAvailable}";
    }
}

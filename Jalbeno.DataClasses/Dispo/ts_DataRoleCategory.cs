namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>A category of roles with its points (table RoleCategories).</summary>
    [ts_Table("RoleCategoryId", "RoleCategories", "RoleCategory")]
    public class ts_DataRoleCategory : ts_DataBase
    {
        public int RoleCategoryId => Get<int>("RoleCategoryId");
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        public double Points { get => Get<double>("Points"); set => Set("Points", value); }

        public override string ToString() => Name;

        /// <summary>The factor the fees of performances in roles of the category are multiplied by.</summary>
        public double? PerformanceFeeFactor { get => Get<double?>("PerformanceFeeFactor"); set => Set("PerformanceFeeFactor", value); }
        /// <summary>The factor the fees of rehearsals in roles of the category are multiplied by.</summary>
        public double? RehearsalFeeFactor { get => Get<double?>("RehearsalFeeFactor"); set => Set("RehearsalFeeFactor", value); }
    }
}

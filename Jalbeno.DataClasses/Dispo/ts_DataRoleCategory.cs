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
    }
}

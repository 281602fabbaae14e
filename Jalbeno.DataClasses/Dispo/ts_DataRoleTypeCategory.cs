/*
 * Maps a category of role types, whose enum value ts_DataRoleType reads to tell soloist and
 * leading role types apart.
 */
namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>A category of role types (table RoleTypeCategories).</summary>
    [ts_Table("RoleTypeCategoryId", "RoleTypeCategories", "RoleTypeCategory")]
    public class ts_DataRoleTypeCategory : ts_DataBase
    {
        public int RoleTypeCategoryId => Get<int>("RoleTypeCategoryId");
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        public string Code { get => Get<string>("Code"); set => Set("Code", value); }
        /// <summary>
        /// The setter writes the enum to the column as a byte.
        /// </summary>
        public RoleTypeCategory RoleTypeCategory { get => Get<RoleTypeCategory>("RoleTypeCategory"); set => Set("RoleTypeCategory", (byte)value); }

        public override string ToString() => Name;
    }
}

/*
 * Maps one row of RoleJobStepCategories to a typed record. Reads and writes go through the base
 * class by column name, and the row prints as its Name.
 */
namespace Jalbeno.DataClasses.Dispo.Role
{
    /// <summary>A category of job steps of roles (costume, make-up, ...; table RoleJobStepCategories).</summary>
    [ts_Table("RoleJobStepCategoryId", "RoleJobStepCategories", "RoleJobStepCategory")]
    public class ts_DataRoleJobStepCategory : ts_DataBase
    {
        public int RoleJobStepCategoryId => Get<int>("RoleJobStepCategoryId");
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        /// <summary>
        /// The column holds a short, so the value is cast to short before it is written and read
        /// back as ts_Module.
        /// </summary>
        public ts_Module Module { get => Get<ts_Module>("Module"); set => Set("Module", (short)value); }
        public short Sort { get => Get<short>("Sort"); set => Set("Sort", value); }

        public override string ToString() => Name;
    }
}

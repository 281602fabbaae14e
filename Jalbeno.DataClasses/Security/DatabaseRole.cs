namespace Jalbeno.DataClasses.Security
{
    /// <summary>A role a user can be member of: an application user group (Users row of group type) named like the role.</summary>
    public class DatabaseRole
    {
        public DatabaseRole(ts_DataUser userGroup)
        {
            UserGroup = userGroup;
            Name = userGroup?.UserName;
        }

        public ts_DataUser UserGroup { get; }

        public string Name { get; }

        public override string ToString() => Name;
    }
}

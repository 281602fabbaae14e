namespace Jalbeno.Data.Filtering;

/// <summary>Which kinds of user records a user list shows.</summary>
public enum UserTypeFilter
{
    All,
    Users,
    UserGroups,
    DatabaseRoles,
}

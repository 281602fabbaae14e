namespace Jalbeno.Data.Permissions;

/// <summary>
/// The request's JalbenoContext together with the permissions of its user, both scoped to the request.
/// </summary>
public class JalbenoContextRepository
{
    public JalbenoContextRepository(JalbenoContext context, UserPermissions userPermissions)
    {
        Context = context;
        UserPermissions = userPermissions;
    }

    public JalbenoContext Context { get; }

    public UserPermissions UserPermissions { get; }
}

namespace Jalbeno.DataClasses.Security
{
    /// <summary>The level a named permission (role) gives the signed-in user; above Disabled means granted.</summary>
    public enum DBOPermission
    {
        Disabled = 0,
        Read = 1,
        Write = 2,
    }
}

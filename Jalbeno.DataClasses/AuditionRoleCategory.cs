namespace Jalbeno.DataClasses
{
    /// <summary>The category a work role of an audition is noted under (AuditionsWorkRoles.Category); the tree names none, so they print as numbers.</summary>
    public enum AuditionRoleCategory : byte
    {
        None = 0
    }
}

namespace Jalbeno.DataClasses.Personal
{
    /// <summary>Who may see a person attachment besides the owner group.</summary>
    public enum PublicPermission
    {
        None = 0,
        Read = 1,
        Public = 2,
    }
}

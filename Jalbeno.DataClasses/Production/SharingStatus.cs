namespace Jalbeno.DataClasses.Production
{
    /// <summary>Whether a plan is published: not at all, to its users, or to everybody.</summary>
    public enum SharingStatus
    {
        NotUsed = 0,
        Users = 1,
        Public = 2,
    }
}

namespace Jalbeno.DataClasses.Security
{
    /// <summary>What a user licence allows.</summary>
    public enum JalbenoLicenseType
    {
        ReadOnly = 0,
        ReadAndWrite = 1,
        V4Extended = 2,
    }
}

namespace Jalbeno.Framework.Data
{
    /// <summary>
    /// Permission of the current user on a data row, ordered: a higher value includes the lower ones.
    /// </summary>
    public enum RowPermission
    {
        None = 0,
        Read = 1,
        Write = 2,
        Delete = 3,
    }
}

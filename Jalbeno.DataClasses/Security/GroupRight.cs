namespace Jalbeno.DataClasses.Security
{
    /// <summary>
    /// A user's right on an owner group, ordered so that a higher right includes the lower ones. A permission row
    /// grants read (Permissions.HasWritePermission = 0) or write (1); without a row there is no right. The other
    /// names are the same three levels as the callers name them.
    /// </summary>
    public enum GroupRight
    {
        NoRight = -1,
        Nothing = NoRight,
        Forbidden = NoRight,
        CanNotRead = NoRight,
        ReadOnly = 0,
        CanRead = ReadOnly,
        READONLY_ACCESS = ReadOnly,
        UseDefaultPermissions = ReadOnly,
        Write = 1,
        CanWrite = Write,
        FULL_ACCESS = Write,
        Allow = Write,
        Ok = Write,
    }
}

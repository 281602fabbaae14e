namespace Jalbeno.ApiServer.Orchestra;

/// <summary>
/// A value together with what the current user may do with it.
/// </summary>
public record WithPermissions<T>(ReadWritePermission Permission, T Value)
{
    public WithPermissions(bool readable, bool writable, T value)
        : this(writable ? ReadWritePermission.ReadWrite : readable ? ReadWritePermission.Read : ReadWritePermission.NotAllowed, value)
    {
    }
}

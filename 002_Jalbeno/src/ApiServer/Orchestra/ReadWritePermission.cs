/*
 * Ranks access as none, read or read-write, with underlying values 0 to 2.
 */
namespace Jalbeno.ApiServer.Orchestra
{
    public enum ReadWritePermission
    {
        NotAllowed,
        Read,
        ReadWrite
    }
}

/*
 * Names the four create, read, update and delete operations with fixed integer values.
 */
namespace Jalbeno.ApiServer
{
    public enum Operations
    {
        Create = 0,
        Read = 1,
        Update = 2,
        Delete = 3,
    }
}

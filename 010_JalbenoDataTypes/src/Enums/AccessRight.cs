/*
 * Two access levels; values start at 1, so no member is 0.
 */
namespace Jalbeno.DataTypes.Enums
{
    public enum AccessRight
    {
        ReadOnly = 1,
        ReadAndWrite = 2,
    }
}

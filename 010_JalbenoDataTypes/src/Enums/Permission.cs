/*
 * Same values as AccessRight, plus NotAllowed = 3; no member is 0.
 */
namespace Jalbeno.DataTypes.Enums
{
    public enum Permission
    {
        ReadOnly = 1,
        ReadAndWrite = 2,
        NotAllowed = 3
    }
}

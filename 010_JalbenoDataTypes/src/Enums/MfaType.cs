/*
 * Byte-backed MFA levels; None (0) is the default value.
 */
namespace Jalbeno.DataTypes.Enums;

public enum MfaType : byte
{
    None = 0x00,
    Optional = 0x01,
    Required = 0x02
}
